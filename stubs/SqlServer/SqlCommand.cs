// Stand-in for SQL Server's SqlCommand (see README, stubs/SqlServer). Text commands are T-SQL, turned
// into SQLite by TSql; a stored procedure is the body that its `create procedure` batch kept in the
// database file, run with the command's parameters.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlCommand
    {
        public SqlCommand(string commandText, SqlConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
            CommandType = CommandType.Text;
        }

        public string CommandText { get; set; }
        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public int CommandTimeout { get; set; } = 30;
        public List<SqlParameter> Parameters { get; } = new List<SqlParameter>();

        public int ExecuteNonQuery()
        {
            if (!Connection.IsOpen)
                throw new InvalidOperationException("ExecuteNonQuery requires an open connection.");
            string sql = CommandType == CommandType.StoredProcedure ? ProcedureBody(CommandText) : CommandText;

            Match procedure = Regex.Match(sql, @"^(?:\s*--[^\n]*)*\s*create\s+proc(?:edure)?\s+(\w+)(.*?)\bas\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (procedure.Success)
            {
                Run("create table if not exists __procedures (name text primary key, body text)");
                Run("insert or replace into __procedures values (@name, @body)", ("@name", procedure.Groups[1].Value), ("@body", procedure.Groups[3].Value));
                // This returns 0 for create procedure, backup and restore, whereas SqlClient's
                // ExecuteNonQuery returns -1 for any statement other than insert, update or
                // delete.
                return 0;
            }
            Match backup = Regex.Match(sql, @"\bbackup\s+database\s+\w+\s+to\s+disk\s*=\s*'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            if (backup.Success)
            {
                using var file = new SqliteConnection("Data Source=" + backup.Groups[1].Value.Replace("''", "'"));
                Connection.Inner.BackupDatabase(file);
                return 0;
            }
            Match restore = Regex.Match(sql, @"\brestore\s+database\s+\w+\s+from\s+disk\s*=\s*'((?:[^']|'')*)'", RegexOptions.IgnoreCase);
            if (restore.Success)
            {
                string path = restore.Groups[1].Value.Replace("''", "'");
                if (!IO.File.Exists(path))
                    throw new IO.FileNotFoundException("Cannot open backup device '" + path + "'.", path);
                using var file = new SqliteConnection("Data Source=" + path);
                file.Open();
                file.BackupDatabase(Connection.Inner);
                return 0;
            }
            using SqliteCommand command = Prepare(TSql.Translate(sql));
            return command.ExecuteNonQuery();
        }

        internal SqliteCommand Prepare(string sql)
        {
            SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = sql;
            command.CommandTimeout = CommandTimeout;
            foreach (SqlParameter parameter in Parameters)
                command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value ?? DBNull.Value);
            return command;
        }

        private string ProcedureBody(string name)
        {
            using SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = "select body from __procedures where name = @name collate nocase";
            command.Parameters.AddWithValue("@name", name);
            object body = null;
            try { body = command.ExecuteScalar(); } catch (SqliteException) { }
            // An unknown procedure throws InvalidOperationException here, whereas SqlClient throws
            // SqlException.
            return body as string ?? throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
        }

        private void Run(string sql, params (string Name, string Value)[] values)
        {
            using SqliteCommand command = Connection.Inner.CreateCommand();
            command.CommandText = sql;
            foreach (var value in values)
                command.Parameters.AddWithValue(value.Name, value.Value);
            command.ExecuteNonQuery();
        }
    }
}
