/*
 * Returns every NHASANXUAT row, code and name, under display headers so a grid can bind it
 * directly.
 */
using System.Data;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class NHASANXUAT_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            string mySQL = "select MaNSX as [Mã Nhà Sản Xuất], TenNSX as [Tên Nhà Sản Xuất] from NHASANXUAT";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }
    }
}
