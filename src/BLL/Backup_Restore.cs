/*
 * Builds SQL Server BACKUP and RESTORE statements for QLCUAHANGLINHKIEN around a caller-given file
 * path and runs each through GetData.RunSql.
 */
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class Backup_Restore
    {
        GetData getData = new GetData();
        public void backup(string path)
        {
            // Doubling single quotes keeps the path inside the T-SQL string literal; null becomes
            // an empty path.
            string safePath = (path ?? "").Replace("'", "''");
            string sql = "use QLCUAHANGLINHKIEN backup database QLCUAHANGLINHKIEN to disk = '" + safePath + "' with noformat,init";
            getData.RunSql(sql);
        }
        public void restore(string path)
        {
            string safePath = (path ?? "").Replace("'", "''");
            string sql = "use master restore database QLCUAHANGLINHKIEN from disk = '" + safePath + "' with replace";
            getData.RunSql(sql);
        }
    }
}
