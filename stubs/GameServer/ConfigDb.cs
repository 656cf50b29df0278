// Stand-in for the game's config server: builds the config database zip from Assets/StreamingAssets/dota_config.sql.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;

namespace GameServer
{
    public class ConfigDb
    {
        public string Version;   // "ver" of the server list: names dota_config_<ver>.db
        public byte[] Zip;       // zip holding dota_config_<ver>.db at its root
        public string Md5;       // md5 of Zip, lower-case hex
        public string DbPath;    // the built database, for the server's own look-ups

        public ConfigDb(string sqlPath)
        {
            string sql = File.ReadAllText(sqlPath);
            Version = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(sql))).Substring(0, 8).ToLowerInvariant();
            string dir = Path.Combine(Path.GetTempPath(), "gameserver-" + Version);
            Directory.CreateDirectory(dir);
            DbPath = Path.Combine(dir, "dota_config_" + Version + ".db");
            if (File.Exists(DbPath)) File.Delete(DbPath);
            using (var con = new SqliteConnection("Data Source=" + DbPath + ";Pooling=False"))
            {
                con.Open();
                using var cmd = con.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    zip.CreateEntryFromFile(DbPath, Path.GetFileName(DbPath));
                Zip = ms.ToArray();
            }
            Md5 = Convert.ToHexString(MD5.HashData(Zip)).ToLowerInvariant();
        }
    }
}
