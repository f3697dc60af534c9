/*
 * Runs SQL against one static SqlConnection that every GetData instance shares. The GetDataSet
 * variants fill a new DataSet through a SqlDataAdapter, which opens and closes the connection
 * itself. MyExecuteNonQuery and RunSql open the connection explicitly and close it in finally, so
 * the next call can open it again.
 */
using System.Data;
using System.Windows;
using System.Data.SqlClient;
namespace QLLinhKien.DAL
{
    class GetData
    {
        public static string connString = @"Data Source=.\SQLEXPRESS;AttachDbFilename=C:\Users\SOLNETO\Desktop\DATA\QLCUAHANGLINHKIEN.mdf;Integrated Security=True;Connect Timeout=30;User Instance=True";
        /// <summary>
        /// Static, so every instance and caller uses this one connection object.
        /// </summary>
        public static SqlConnection conn = new SqlConnection(connString);
        public DataSet GetDataSet(string sql)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }
        public DataSet GetDataSet(string sql, SqlParameter[] sp)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            foreach (SqlParameter tp in sp)
            {
                // A SqlParameter can belong to only one parameter collection, so each call needs
                // freshly built parameters.
                da.SelectCommand.Parameters.Add(tp);
            }
            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }
        /// <summary>
        /// Fills the table under the name given in key, so report code can find it by that name
        /// instead of the default "Table".
        /// </summary>
        public DataSet GetDataSetForReport(string sql,string key)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, conn);
            DataSet ds = new DataSet();
            da.Fill(ds, key);
            return ds;
        }
        public void MyExecuteNonQuery(string sql, SqlParameter[] sp)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            // Here sql holds a stored procedure name, not query text.
            cmd.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter tp in sp)
            {
                cmd.Parameters.Add(tp);
            }
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // Closed also when the command throws, so the shared connection can open again.
                conn.Close();
            }
        }
        public void RunSql(string sql)
        {
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.CommandType = CommandType.Text;
            // The timeout is in seconds, so a statement running longer than five seconds fails
            // with a SqlException.
            cmd.CommandTimeout = 5;
            conn.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
