/*
 * Extracts a zip archive into a folder, creating the folder first and overwriting any files
 * already there.
 */
using System.IO;
using System.IO.Compression;

namespace App.GameFlags
{
	public class ZipUtil
	{
		public static void Unzip(string zipPath, string outPath)
		{
			Directory.CreateDirectory(outPath);
			ZipFile.ExtractToDirectory(zipPath, outPath, true);
		}
	}
}
