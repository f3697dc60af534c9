// Stand-in for SQL Server's SqlDataAdapter (see README, stubs/SqlServer). Fill opens and closes a closed
// connection itself, and gives columns the types SQL Server would: int as Int32, float as Double,
// datetime as DateTime, and a repeated column name a number after it.
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlDataAdapter
    {
        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand(selectCommandText, selectConnection);
        }

        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            // CommandType is never read here: the text is always translated and run as T-SQL,
            // whereas SqlDataAdapter calls a stored procedure by name.
            SqlConnection connection = SelectCommand.Connection;
            bool opened = !connection.IsOpen;
            if (opened)
                connection.Open();
            try
            {
                using SqliteCommand command = SelectCommand.Prepare(TSql.Translate(SelectCommand.CommandText));
                using SqliteDataReader reader = command.ExecuteReader();
                var rows = new List<object[]>();
                var declared = new string[reader.FieldCount];
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                    for (int i = 0; i < values.Length; i++)
                        declared[i] ??= values[i] is DBNull ? null : reader.GetDataTypeName(i);
                }
                DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i);
                    // The renaming also checks columns already in an existing table, so filling
                    // the same table again adds numbered columns; SqlDataAdapter instead fills the
                    // existing columns of the same name.
                    for (int n = 1; table.Columns.Contains(name); n++)
                        name = reader.GetName(i) + n;
                    table.Columns.Add(name, ColumnType(declared[i], rows, i));
                }
                foreach (object[] values in rows)
                {
                    for (int i = 0; i < values.Length; i++)
                        if (!(values[i] is DBNull))
                            values[i] = ToColumnType(values[i], table.Columns[i].DataType);
                    table.Rows.Add(values);
                }
                return rows.Count;
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        // The column's declared type where it has one; for an expression, the kind of its values.
        private static Type ColumnType(string declared, List<object[]> rows, int index)
        {
            string name = (declared ?? "").ToLowerInvariant();
            if (name.Contains("date")) return typeof(DateTime);
            if (name.Contains("char") || name == "text") return typeof(string);
            if (name.Contains("float") || name == "real") return typeof(double);
            bool anyReal = false, anyInteger = false, anyText = false;
            foreach (object[] row in rows)
            {
                anyReal |= row[index] is double;
                anyInteger |= row[index] is long;
                anyText |= row[index] is string;
            }
            if (anyText) return typeof(string);
            if (anyReal) return typeof(double);
            return anyInteger || name.Contains("int") ? typeof(int) : typeof(string);
        }

        private static object ToColumnType(object value, Type type)
        {
            if (type == typeof(DateTime) && value is string text)
                return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : DateTime.Parse(text, CultureInfo.CurrentCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
