/*
 * Reads and changes KHACHHANG rows through GetData. load returns all customers under display
 * headers. insertKH, updateKH and deleteKH wrap their arguments in SqlParameters named after the
 * columns and run the command with the same name as the method. The ds field keeps the last loaded
 * DataSet.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class KHACHHANG_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        /// <summary>
        /// Thứ tự cột: mã, tên, CMND, địa chỉ, điện thoại (KhachHang đọc theo vị trí).
        /// </summary>
        public DataSet load()
        {
            string mySQL = "select MaKH as [Mã Khách Hàng], TenKH as [Tên Khách Hàng], CMND as [CMND], DiaChi as [Địa Chỉ], DienThoai as [Điện Thoại] from KHACHHANG";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        #region Thêm sửa xóa khách hàng
        /// <summary>
        /// The arguments follow the column order of load: code, name, CMND, address, phone.
        /// </summary>
        public void insertKH(string makh, string tenkh, string cmnd, string diachi, string dienthoai)
        {
            SqlParameter[] sp = new SqlParameter[5];
            sp[0] = new SqlParameter("@makh", makh);
            sp[1] = new SqlParameter("@tenkh", tenkh);
            sp[2] = new SqlParameter("@cmnd", cmnd);
            sp[3] = new SqlParameter("@diachi", diachi);
            sp[4] = new SqlParameter("@dienthoai", dienthoai);
            getData.MyExecuteNonQuery("insertKH", sp);
        }

        /// <summary>
        /// Điện thoại đứng trước địa chỉ, như KhachHangInput gọi.
        /// </summary>
        public void updateKH(string makh_prev, string makh, string tenkh, string cmnd, string dienthoai, string diachi)
        {
            SqlParameter[] sp = new SqlParameter[6];
            // makh_prev comes first as the code the row is stored under now, while makh may carry
            // a new one.
            sp[0] = new SqlParameter("@makh_prev", makh_prev);
            sp[1] = new SqlParameter("@makh", makh);
            sp[2] = new SqlParameter("@tenkh", tenkh);
            sp[3] = new SqlParameter("@cmnd", cmnd);
            sp[4] = new SqlParameter("@dienthoai", dienthoai);
            sp[5] = new SqlParameter("@diachi", diachi);
            getData.MyExecuteNonQuery("updateKH", sp);
        }

        public void deleteKH(string makh)
        {
            // Only the code is sent, and the deleteKH command works from it alone.
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@makh", makh);
            getData.MyExecuteNonQuery("deleteKH", sp);
        }
        #endregion
    }
}
