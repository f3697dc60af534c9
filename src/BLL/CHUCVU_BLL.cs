/*
 * Reads and changes CHUCVU rows through GetData. load and loadQuyen run selects and return the
 * DataSet. The insert, update and delete methods build SqlParameter arrays and run the command
 * named after the method through MyExecuteNonQuery. Each query overwrites the shared ds field with
 * its latest result. deleteCV checks NHANVIEN first and refuses while any employee still refers to
 * the position.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class CHUCVU_BLL
    {
        /// <summary>
        /// One GetData per instance. ds is replaced by each query and is what the load methods hand
        /// back.
        /// </summary>
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        /// <summary>
        /// Cột 3 là mã quyền của chức vụ (ChucVu đưa vào cbxQuyen.SelectedValue).
        /// </summary>
        public DataSet load()
        {
            // The aliases become the grid's column headers, and their order matters to callers
            // that read cells by index.
            string mySQL = "select MaCV as [Mã Chức Vụ], TenCV as [Tên Chức Vụ], HeSoLuong as [Hệ Số Lương], KHQuyen as [Mã Quyền] from CHUCVU";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        /// <summary>
        /// Cột 1 là mã quyền của chức vụ macv (CapTaiKhoan).
        /// </summary>
        public DataSet loadQuyen(string macv)
        {
            string mySQL = "select MaCV, KHQuyen from CHUCVU where MaCV = @macv";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@macv", macv);
            ds = getData.GetDataSet(mySQL, sp);
            return ds;
        }

        #region Thêm sửa xóa chức vụ
        public void insertCV(string macv, string tencv, string hesoluong, string quyen)
        {
            SqlParameter[] sp = new SqlParameter[4];
            sp[0] = new SqlParameter("@macv", macv);
            sp[1] = new SqlParameter("@tencv", tencv);
            sp[2] = new SqlParameter("@hesoluong", hesoluong);
            sp[3] = new SqlParameter("@khquyen", quyen);
            getData.MyExecuteNonQuery("insertCV", sp);
        }

        public void updateCV(string macv_prev, string macv, string tencv, string hesoluong, string quyen)
        {
            SqlParameter[] sp = new SqlParameter[5];
            sp[0] = new SqlParameter("@macv_prev", macv_prev);
            sp[1] = new SqlParameter("@macv", macv);
            sp[2] = new SqlParameter("@tencv", tencv);
            sp[3] = new SqlParameter("@hesoluong", hesoluong);
            sp[4] = new SqlParameter("@khquyen", quyen);
            getData.MyExecuteNonQuery("updateCV", sp);
        }

        /// <summary>
        /// Trả về false, không xóa, khi còn nhân viên giữ chức vụ này.
        /// </summary>
        public bool deleteCV(string macv)
        {
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@macv", macv);
            // Any NHANVIEN row with this MaCV makes the method return false before the delete
            // runs.
            if (getData.GetDataSet("select MaNV from NHANVIEN where MaCV = @macv", sp).Tables[0].Rows.Count > 0)
                return false;
            // A new array and parameter are built for the delete rather than reusing the object
            // already handed to the lookup query.
            sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@macv", macv);
            getData.MyExecuteNonQuery("deleteCV", sp);
            return true;
        }
        #endregion
    }
}
