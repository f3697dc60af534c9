// Part of the SQL Server stand-in (see README, stubs/SqlServer): rewrites the T-SQL that the program
// sends into the SQLite dialect. [bracketed] names, `like`, joins and views need no change.
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    internal static class TSql
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        public static string Translate(string sql)
        {
            // `use DATABASE` only picks the database, which here is the file.
            sql = Regex.Replace(sql, @"^\s*use\s+\w+", "", Options);
            // convert(varchar, X, 103): the date as dd/mm/yyyy text.
            sql = Regex.Replace(sql, @"\bconvert\s*\(\s*n?varchar(?:\s*\(\s*\d+\s*\))?\s*,\s*([^,()]+?)\s*,\s*103\s*\)", "strftime('%d/%m/%Y', $1)", Options);
            // month(X) and year(X) are whole numbers.
            sql = Regex.Replace(sql, @"\bmonth\s*\(([^()]+)\)", "cast(strftime('%m', $1) as integer)", Options);
            sql = Regex.Replace(sql, @"\byear\s*\(([^()]+)\)", "cast(strftime('%Y', $1) as integer)", Options);
            // select top N ... becomes select ... limit N.
            Match top = Regex.Match(sql, @"^(\s*select\s+)top\s+(\d+)\s+", Options);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " limit " + top.Groups[2].Value;
            return sql;
        }
    }
}
