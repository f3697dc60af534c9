/*
 * Manages QUANTRI accounts through GetData. load lists accounts joined to employee names, getPower
 * and loadTK fetch one account by TaiKhoan, and the write methods run named commands.
 * changePassword hashes its text with Utility.Encrypt, while insertQT and updateQT store matkhau
 * exactly as passed. MainWindow signs in by comparing loadTK's MatKhau with Encrypt of the typed
 * password, so every stored value must come from that same Encrypt.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class QUANTRI_BLL
    {
        private GetData getData = new GetData();
        /// <summary>
        /// Within this class it is used only by changePassword, to hash the new password.
        /// </summary>
        private Utility util = new Utility();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            // An inner join, so an account whose MaNV has no NHANVIEN row is not listed.
            string mySQL = "select QUANTRI.TaiKhoan as [Tài Khoản], QUANTRI.MaNV as [Mã Nhân Viên], NHANVIEN.TenNV as [Tên Nhân Viên] from QUANTRI, NHANVIEN where QUANTRI.MaNV = NHANVIEN.MaNV";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        public DataSet getPower(string taikhoan)
        {
            // Returns the account's KHQuyen under the header KHQuyền. An unknown account gives an
            // empty table.
            string mySQL = "select KHQuyen as [KHQuyền] from QUANTRI where TaiKhoan = @taikhoan";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@taikhoan", taikhoan);
            ds = getData.GetDataSet(mySQL, sp);
            return ds;
        }

        /// <summary>
        /// Dòng tài khoản với MatKhau (đã mã hóa), MaNV và TenNV của nhân viên.
        /// </summary>
        public DataSet loadTK(string taikhoan)
        {
            // MainWindow reads this row by column name (TaiKhoan, MatKhau, MaNV, TenNV), so those
            // names must stay as they are.
            string mySQL = "select QUANTRI.TaiKhoan, QUANTRI.MatKhau, QUANTRI.MaNV, NHANVIEN.TenNV, QUANTRI.KHQuyen from QUANTRI, NHANVIEN where QUANTRI.MaNV = NHANVIEN.MaNV and QUANTRI.TaiKhoan = @taikhoan";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@taikhoan", taikhoan);
            ds = getData.GetDataSet(mySQL, sp);
            return ds;
        }

        #region Thêm sửa xóa tài khoản
        /// <summary>
        /// matkhau đã qua Utility.Encrypt.
        /// </summary>
        public void insertQT(string taikhoan, string matkhau, string manv, string quyen)
        {
            SqlParameter[] sp = new SqlParameter[4];
            sp[0] = new SqlParameter("@taikhoan", taikhoan);
            sp[1] = new SqlParameter("@matkhau", matkhau);
            sp[2] = new SqlParameter("@manv", manv);
            sp[3] = new SqlParameter("@khquyen", quyen);
            getData.MyExecuteNonQuery("insertQT", sp);
        }

        /// <summary>
        /// matkhau is stored as passed. A caller must send the existing hash or a freshly encrypted
        /// one, never plain text, or that account can no longer sign in.
        /// </summary>
        public void updateQT(string taikhoan_prev, string taikhoan, string matkhau, string manv, string quyen)
        {
            SqlParameter[] sp = new SqlParameter[5];
            sp[0] = new SqlParameter("@taikhoan_prev", taikhoan_prev);
            sp[1] = new SqlParameter("@taikhoan", taikhoan);
            sp[2] = new SqlParameter("@matkhau", matkhau);
            sp[3] = new SqlParameter("@manv", manv);
            sp[4] = new SqlParameter("@khquyen", quyen);
            getData.MyExecuteNonQuery("updateQT", sp);
        }

        /// <summary>
        /// matkhau là mật khẩu gõ vào; lưu Utility.Encrypt của nó.
        /// </summary>
        public void changePassword(string taikhoan, string matkhau)
        {
            SqlParameter[] sp = new SqlParameter[2];
            sp[0] = new SqlParameter("@taikhoan", taikhoan);
            sp[1] = new SqlParameter("@matkhau", util.Encrypt(matkhau));
            getData.MyExecuteNonQuery("changePassword", sp);
        }

        public void deleteQT(string taikhoan)
        {
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@taikhoan", taikhoan);
            getData.MyExecuteNonQuery("deleteQT", sp);
        }
        #endregion
    }
}
