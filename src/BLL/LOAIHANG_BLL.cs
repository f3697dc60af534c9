/*
 * Returns every LOAIHANG row, code and name, under display headers, with no filter or parameters.
 */
using System.Data;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class LOAIHANG_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            string mySQL = "select MaLoai as [Mã Loại], TenLoai as [Tên Loại] from LOAIHANG";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }
    }
}
