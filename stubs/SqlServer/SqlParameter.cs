// Stand-in for SQL Server's SqlParameter (see README, stubs/SqlServer): a name and a value.
namespace System.Data.SqlClient
{
    public class SqlParameter
    {
        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }
        public object Value { get; set; }
    }
}
