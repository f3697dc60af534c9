using System.Data;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    /// <summary>
    /// Danh sách mọi nước để chọn (NUOC); các nước sản xuất đang dùng nằm ở NUOCSX.
    /// </summary>
    class NUOC_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            string mySQL = "select MaNuoc, TenNuoc from NUOC";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }
    }
}
