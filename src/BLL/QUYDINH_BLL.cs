using System.Data;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class QUYDINH_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        /// <summary>
        /// Dòng quy định; ThueVAT là phân số (0.1 là 10%).
        /// </summary>
        public DataSet loadQuyDinh()
        {
            string mySQL = "select ThueVAT from QUYDINH";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }
    }
}
