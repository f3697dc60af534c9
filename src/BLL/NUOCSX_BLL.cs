/*
 * Lists the NUOCSX table and adds or edits its rows through GetData. Each write builds named
 * SqlParameters and runs the command that has the same name as the method.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class NUOCSX_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            string mySQL = "select MaNuocSX as [Mã Nước Sản Xuất], TenNuocSX as [Tên Nước Sản Xuất] from NUOCSX";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        #region Thêm sửa nước sản xuất
        public void insertNUOCSX(string manuocsx, string tennuocsx)
        {
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter("@manuocsx", manuocsx);
            sp[1] = new SqlParameter("@tennuocsx", tennuocsx);
            getData.MyExecuteNonQuery("insertNUOCSX", sp);
        }

        /// <summary>
        /// The old code is sent first so the row can still be found when manuocsx replaces it.
        /// </summary>
        public void updateNUOCSX(string manuocsx_prev, string manuocsx, string tennuocsx)
        {
            SqlParameter[] sp = new SqlParameter[3];
            sp[0] = new SqlParameter("@manuocsx_prev", manuocsx_prev);
            sp[1] = new SqlParameter("@manuocsx", manuocsx);
            sp[2] = new SqlParameter("@tennuocsx", tennuocsx);
            getData.MyExecuteNonQuery("updateNUOCSX", sp);
        }
        #endregion
    }
}
