// Stand-in for the game's config server: builds the config database zip from Assets/StreamingAssets/dota_config.sql.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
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
            string dir = Path.Combine(Path.GetTempPath(), "gameserver-" + Version + "-" + Environment.ProcessId);   // one a process: servers run side by side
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

        // the rows of a query on the built database
        public List<object[]> Rows(string sql)
        {
            var rows = new List<object[]>();
            using var con = new SqliteConnection("Data Source=" + DbPath + ";Mode=ReadOnly;Pooling=False");
            con.Open();
            using var cmd = con.CreateCommand();
            cmd.CommandText = sql;
            using var r = cmd.ExecuteReader();
            while (r.Read()) { var row = new object[r.FieldCount]; r.GetValues(row); rows.Add(row); }
            return rows;
        }

        public int Int(string sql) { var rows = Rows(sql); return rows.Count == 0 || rows[0][0] is DBNull ? 0 : Convert.ToInt32(rows[0][0]); }

        // a mixed_config entry's JSON (e.g. 7 = shop: friendMax, packageMax, heroMax, sp)
        public JsonNode Mixed(int id) { return JsonNode.Parse((string)Rows("SELECT config FROM mixed_config WHERE id=" + id)[0][0]); }
    }
}
