// Stand-in for SQL Server's SqlConnection (see README, stubs/SqlServer): the database is the SQLite file
// that the connection string's Data Source names. Foreign keys are enforced, as SQL Server does.
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        internal SqliteConnection Inner { get; private set; }

        internal bool IsOpen => Inner != null;

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The connection was not closed.");
            string dataSource = "";
            foreach (string part in ConnectionString.Split(';'))
            {
                string[] pair = part.Split('=', 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dataSource = pair[1].Trim();
            }
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dataSource, ForeignKeys = true }.ToString());
            Inner.Open();
        }

        public void Close()
        {
            Inner?.Dispose();
            Inner = null;
        }
    }
}
