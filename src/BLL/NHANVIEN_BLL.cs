/*
 * Reads and changes employees through GetData. load joins NHANVIEN to CHUCVU so each row also
 * carries the position name. insertNV and updateNV send six or seven named parameters to the
 * commands of the same name.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class NHANVIEN_BLL
    {
        private GetData getData = new GetData();
        private DataSet ds = new DataSet();

        public DataSet load()
        {
            // The implicit inner join leaves out any employee whose MaCV has no CHUCVU row. Column
            // 5 is the position code and column 6 its name.
            string mySQL = "select NHANVIEN.MaNV as [Mã Nhân Viên], NHANVIEN.TenNV as [Tên Nhân Viên], NHANVIEN.CMND as [CMND], NHANVIEN.DiaChi as [Địa Chỉ], NHANVIEN.DienThoai as [Điện Thoại], NHANVIEN.MaCV as [Mã Chức Vụ], CHUCVU.TenCV as [Tên Chức Vụ] from NHANVIEN, CHUCVU where NHANVIEN.MaCV = CHUCVU.MaCV";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        #region Thêm sửa nhân viên
        public void insertNV(string manv, string tennv, string cmnd, string diachi, string dienthoai, string macv)
        {
            SqlParameter[] sp = new SqlParameter[6];
            sp[0] = new SqlParameter("@manv", manv);
            sp[1] = new SqlParameter("@tennv", tennv);
            sp[2] = new SqlParameter("@cmnd", cmnd);
            sp[3] = new SqlParameter("@diachi", diachi);
            sp[4] = new SqlParameter("@dienthoai", dienthoai);
            sp[5] = new SqlParameter("@macv", macv);
            getData.MyExecuteNonQuery("insertNV", sp);
        }

        /// <summary>
        /// manv_prev is the code the row is stored under now, and manv may differ when the code
        /// itself is edited.
        /// </summary>
        public void updateNV(string manv_prev, string manv, string tennv, string cmnd, string diachi, string dienthoai, string macv)
        {
            SqlParameter[] sp = new SqlParameter[7];
            sp[0] = new SqlParameter("@manv_prev", manv_prev);
            sp[1] = new SqlParameter("@manv", manv);
            sp[2] = new SqlParameter("@tennv", tennv);
            sp[3] = new SqlParameter("@cmnd", cmnd);
            sp[4] = new SqlParameter("@diachi", diachi);
            sp[5] = new SqlParameter("@dienthoai", dienthoai);
            sp[6] = new SqlParameter("@macv", macv);
            getData.MyExecuteNonQuery("updateNV", sp);
        }
        #endregion
    }
}
