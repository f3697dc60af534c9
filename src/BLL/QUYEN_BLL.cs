/*
 * Reads rows of the QUYEN table through GetData as DataSets with display headers; the shared ds
 * field always holds the latest result.
 */
using System.Linq;
using System.Data;
using QLLinhKien.DAL;
using System.Data.SqlClient;

namespace QLLinhKien.BLL
{
    class QUYEN_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();
        public DataSet load()
        {
            string strSQL;
            // Leaves out the 'AD' row, and its code column header lacks the space that listQuyen's
            // has.
            strSQL = "select KHQuyen as [KHQuyền],LoaiQuyen as [Loại Quyền] from QUYEN where KHQuyen !='AD'";
            ds = getData.GetDataSet(strSQL);
            return ds;
        }
        public DataSet listQuyen()
        {
            string strSQL;
            strSQL = "select KHQuyen as [KH Quyền],LoaiQuyen as [Loại Quyền] from QUYEN";
            ds = getData.GetDataSet(strSQL);
            return ds;
        }
    }
}
