/*
 * Handles PHIEUXUAT and its detail lines through GetData. The load methods query the tables and
 * the views View_PhieuXuat and View_HangTon for the grids and for stock checks. insertPX and
 * insertCTPX parse the form's text into typed parameters and run the commands of the same names.
 * The header goes through insertPX and each line through insertCTPX, both keyed by mapx.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class PHIEUXUAT_BLL
    {
        GetData getdata = new GetData();
        DataSet ds = new DataSet();

        #region code xử lý danh sách phiếu xuất
        public DataSet load()//load lên lưới
        {
            // Inner joins on MaNV and MaKH, so only slips with a known employee and customer
            // appear.
            string query = "select PHIEUXUAT.MaPX as [Mã Phiếu Xuất], PHIEUXUAT.NgayXuat as [Ngày Xuất], NHANVIEN.TenNV as [Nhân Viên], KHACHHANG.TenKH as [Tên Khách Hàng] from PHIEUXUAT, NHANVIEN, KHACHHANG where PHIEUXUAT.MaNV = NHANVIEN.MaNV and PHIEUXUAT.MaKH = KHACHHANG.MaKH";
            ds = getdata.GetDataSet(query);
            return ds;
        }

        public DataSet loadPX(String MaPX)//thông tin một phiếu xuất
        {
            // The same join, narrowed to the slip whose code is @mapx.
            string query = "select PHIEUXUAT.MaPX as [Mã Phiếu], NHANVIEN.TenNV as [Nhân Viên], KHACHHANG.TenKH as [Tên Khách Hàng], PHIEUXUAT.NgayXuat as [Ngày Xuất] from PHIEUXUAT, NHANVIEN, KHACHHANG where PHIEUXUAT.MaNV = NHANVIEN.MaNV and PHIEUXUAT.MaKH = KHACHHANG.MaKH and PHIEUXUAT.MaPX = @mapx";
            SqlParameter[] pas = new SqlParameter[1];
            pas[0] = new SqlParameter("@mapx", MaPX);
            ds = getdata.GetDataSet(query, pas);
            return ds;
        }

        public DataSet loadHangXuat(String MaPX)//load lên lưới mặt hàng
        {
            // Reads the lines from View_PhieuXuat for one slip. Columns 0 to 3 are code, name,
            // quantity and unit price.
            string query = "select MaMH as [Mã MH], TenMH as [Tên Mặt Hàng], SoLuongXuat as [Số Lượng Xuất], DonGiaXuat as [Đơn giá] from View_PhieuXuat where MaPX = @mapx";
            SqlParameter[] pas = new SqlParameter[1];
            pas[0] = new SqlParameter("@mapx", MaPX);
            ds = getdata.GetDataSet(query, pas);
            return ds;
        }

        public int GetSLTon(String MaMH)//số lượng tồn của mặt hàng
        {
            SqlParameter[] pas = new SqlParameter[1];
            pas[0] = new SqlParameter("@mamh", MaMH);
            // Only the first row's first column is read.
            DataTable table = getdata.GetDataSet("select SoLuongTon from View_HangTon where MaMH = @mamh", pas).Tables[0];
            // An item missing from View_HangTon counts as 0 in stock instead of raising, so an
            // unknown code returns 0.
            return table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0][0]);
        }
        #endregion

        #region code xử lý phiếu xuất và chi tiết
        public void insertPX(String mapx, String ngayxuat, String manv, String makh)//insert vào bảng phiếu xuất
        {
            SqlParameter[] pas = new SqlParameter[4];
            pas[0] = new SqlParameter("@mapx", mapx);
            // Convert.ToDateTime parses with the current culture and throws on text it can't read,
            // before anything is sent.
            pas[1] = new SqlParameter("@ngayxuat", Convert.ToDateTime(ngayxuat));
            pas[2] = new SqlParameter("@manv", manv);
            pas[3] = new SqlParameter("@makh", makh);
            getdata.MyExecuteNonQuery("insertPX", pas);
        }

        /// <summary>
        /// thanhtien là tổng của cả phiếu (BanHangInput truyền cùng giá trị cho mọi dòng), lưu vào PHIEUXUAT.
        /// </summary>
        public void insertCTPX(String mapx, String mamh, string soluong, string dongia, string khuyenmai, string thanhtien, string tgbaohanh, string thue)
        {
            SqlParameter[] pas = new SqlParameter[8];
            pas[0] = new SqlParameter("@mapx", mapx);
            pas[1] = new SqlParameter("@mamh", mamh);
            // Each Parse throws on empty or non-numeric text, so one bad field stops the line
            // before MyExecuteNonQuery runs. Double.Parse and float.Parse use the current
            // culture's decimal separator.
            pas[2] = new SqlParameter("@soluongxuat", Int32.Parse(soluong));
            pas[3] = new SqlParameter("@dongiaxuat", Double.Parse(dongia));
            pas[4] = new SqlParameter("@khuyenmai", float.Parse(khuyenmai));
            pas[5] = new SqlParameter("@thanhtien", Double.Parse(thanhtien));
            pas[6] = new SqlParameter("@tgbaohanh", Int32.Parse(tgbaohanh));
            pas[7] = new SqlParameter("@thue", float.Parse(thue));
            getdata.MyExecuteNonQuery("insertCTPX", pas);
        }
        #endregion
    }
}
