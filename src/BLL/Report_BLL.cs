using System.Data.SqlClient;
using System.Data;
using System.Windows;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class Report_BLL
    {
        //##VARIBLE
        GetData getData = new GetData();
        Utility util = new Utility();
        /// <summary>
        /// Each call to load or loadfull replaces this DataSet and returns it, so the instance is
        /// shared between calls and holds only the latest result.
        /// </summary>
        DataSet ds = new DataSet();

        //##FUNTION
        /// <summary>
        /// Hàm xử lý lấy dữ liệu
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="key"></param>
        public DataSet load(string sql, string key)
        {
            ds = getData.GetDataSetForReport(sql, key);
            return ds;
        }
        /// <summary>
        /// Hàm xử lý lấy dữ liệu
        /// </summary>
        /// <param name="sql"></param>
        public DataSet loadfull(string sql)
        {
            ds = getData.GetDataSet(sql);
            return ds;
        }
    }
}
