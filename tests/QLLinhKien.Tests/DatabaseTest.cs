using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using QLLinhKien.DAL;
using Xunit;

// GetData's connection is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// src/BLL and src/DAL say `using System.Windows;` (WPF, not on this machine) without using a type of it.
namespace System.Windows { }

namespace QLLinhKien.Tests
{
    /// <summary>
    /// Each test gets a fresh database, made from the schema script batch by batch through GetData.RunSql,
    /// under the culture vi-VN that the screens' date text assumes.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), "qllinhkien-" + Guid.NewGuid() + ".db");

        protected DatabaseTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("vi-VN");
            GetData.conn.Close(); // a failed test can leave it open
            GetData.conn.ConnectionString = "Data Source=" + path;
            string script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "QLCUAHANGLINHKIEN.sql"));
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                if (batch.Trim() != "")
                    new GetData().RunSql(batch);
        }

        internal static DataTable Query(string sql) => new GetData().GetDataSet(sql).Tables[0];

        internal static void Exec(string sql) => new GetData().RunSql(sql);

        /// <summary>An item of the seed type, maker and origin, as MatHangInput saves it.</summary>
        internal static void AddItem(string mamh, string tenmh, string giaban = "200000")
        {
            new BLL.MATHANG_BLL().insertMH(mamh, "LOAI001", tenmh, "NSX001", "100000", giaban, "10", "12", "NUOCSX001");
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(path);
        }
    }
}
