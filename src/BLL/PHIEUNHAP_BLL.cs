/*
 * Business layer for purchase receipts and their detail lines. Read methods build SQL text and
 * fill a DataSet through GetData.GetDataSet. Write methods pass named SqlParameters to stored
 * procedures through GetData.MyExecuteNonQuery. Update methods take the old keys alongside the new
 * values, so the caller must keep the key a row was loaded with.
 */
using System;
using System.Linq;
using QLLinhKien.DAL;
using System.Data.SqlClient;
using System.Data;
namespace QLLinhKien.BLL
{
    class PHIEUNHAP_BLL
    {
        GetData getdata = new GetData();
        Utility util = new Utility();
        /// <summary>
        /// Reassigned by every read method, so it only holds the result of the most recent query.
        /// </summary>
        DataSet ds = new DataSet();

        /// <summary>
        /// Quotes are doubled because the read queries put values inside '...' literals. For
        /// example O'Neil becomes O''Neil. Null stays null and ends up as an empty literal.
        /// </summary>
        private static string escape(string value)//nhân đôi dấu nháy đơn trong giá trị đưa vào câu truy vấn
        {
            return value == null ? null : value.Replace("'", "''");
        }
        
        #region code xử lý form danh sách phiếu nhập
        /// <summary>
        /// The comma joins with WHERE act as inner joins, giving one row per detail line of the
        /// receipt. A receipt with no detail lines, or whose employee or manufacturer code has no
        /// match, returns no rows.
        /// </summary>
        public DataSet loadPN(String MaPN)//load thông tin các bảng lên lưới phiếu nhập
        {
            string query = "select PHIEUNHAP.MaPN as [Mã Phiếu], CT_PHIEUNHAP.MaMH as [Mã Mặt Hàng], MATHANG.TenMH as [Tên Mặt Hàng], PHIEUNHAP.NgayNhap as [Ngày Lập Phiếu], NHANVIEN.TenNV as [Tên Nhân Viên], NHASANXUAT.TenNSX as [Nhà Sản Xuất] from PHIEUNHAP,CT_PHIEUNHAP,MATHANG,NHANVIEN,NHASANXUAT where PHIEUNHAP.MaPN = CT_PHIEUNHAP.MaPN and CT_PHIEUNHAP.MaMH = MATHANG.MaMH and PHIEUNHAP.MaNV = NHANVIEN.MaNV and PHIEUNHAP.MaNSX = NHASANXUAT.MaNSX and PHIEUNHAP.MaPN = '" + escape(MaPN) + "'";
            ds = getdata.GetDataSet(query);
            return ds;
        }

        public DataSet loadHangNhap(String MaPN)//load lên lưới mặt hàng
        {
            string query = "select MaMH as [Mã MH], TenMH as [Tên Mặt Hàng], SoLuongNhap as [Số Lượng Nhập], DonGiaNhap as [Đơn giá] from View_PhieuNhap where MaPN = '" + escape(MaPN) + "'";
            ds = getdata.GetDataSet(query);
            return ds;
        }
        #endregion

        #region code xử lý danh sách phiếu nhập
        /// <summary>
        /// All receipts, one row each, since detail lines are not joined here.
        /// </summary>
        public DataSet load()//load lên lưới
        {

            string query = "select PHIEUNHAP.MaPN as [Mã Phiếu Nhập], PHIEUNHAP.NgayNhap as [Ngày Nhập], NHANVIEN.TenNV as [Tên Nhân Viên],NHASANXUAT.TenNSX as [Tên Nhà Sản Xuất] from PHIEUNHAP,NHANVIEN,NHASANXUAT where PHIEUNHAP.MaNV = NHANVIEN.MaNV and PHIEUNHAP.MaNSX = NHASANXUAT.MaNSX";
            ds = getdata.GetDataSet(query);
            return ds;
        }

        /// <summary>
        /// The date text is parsed with the current culture before the procedure runs. Text that
        /// cannot be parsed throws FormatException, so nothing is inserted.
        /// </summary>
        public void insertPN(String mapn,String ngaynhap, String manv, String mansx) //insert vào bảng phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[4];
              
            pas[0] = new SqlParameter("@mapn", mapn);
            pas[1] = new SqlParameter("@ngaynhap", Convert.ToDateTime(ngaynhap));
            pas[2] = new SqlParameter("@manv", manv);
            pas[3] = new SqlParameter("@mansx", mansx);
            getdata.MyExecuteNonQuery("insertPN", pas);
        }

        /// <summary>
        /// mapn_prev locates the stored row while mapn is its new code, which lets the receipt code
        /// itself be changed.
        /// </summary>
        public void updatePN(string mapn_prev, String mapn, String ngaynhap, String manv, String mansx)//update bảng phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[5];
            pas[0] = new SqlParameter("@mapn", mapn);
            pas[1] = new SqlParameter("@ngaynhap", Convert.ToDateTime(ngaynhap));
            pas[2] = new SqlParameter("@manv", manv);
            pas[3] = new SqlParameter("@mansx", mansx);
            pas[4] = new SqlParameter("@mapn_prev", mapn_prev);

            getdata.MyExecuteNonQuery("updatePN", pas);

        }

        public void deletePN(String mapn)//xóa khỏi phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[1];
            pas[0] = new SqlParameter("@mapn", mapn);
            getdata.MyExecuteNonQuery("deletePN", pas);
        }

        #endregion

        #region code xử lý chi tiết phiếu nhập
        /// <summary>
        /// Quantity, price and tax are parsed before the call, as int, double and float. Bad text
        /// throws FormatException, null throws ArgumentNullException, and a quantity beyond the int
        /// range throws OverflowException.
        /// </summary>
        public void insertCTPN(String mapn, String mamh, string soluongnhap, string dongianhap, string thue)//insert dữ liệu vào bảng chi tiết phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[5];
            pas[0] = new SqlParameter("@mapn", mapn);
            pas[1] = new SqlParameter("@mamh", mamh);
            pas[2] = new SqlParameter("@soluongnhap", Int32.Parse(soluongnhap));
            pas[3] = new SqlParameter("@dongianhap", Double.Parse(dongianhap));
            pas[4] = new SqlParameter("@thue", float.Parse(thue));

            getdata.MyExecuteNonQuery("insertCTPN", pas);
        }

        /// <summary>
        /// A detail row is keyed by receipt code plus item code. The two _prev values find the old
        /// row, so either key part may change.
        /// </summary>
        public void updateCTPN(String mapn_prev, String mamh_prev, String mapn, String mamh, string soluongnhap, string dongianhap, string thue)//update vào bảng chi tiết phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[7];
            pas[0] = new SqlParameter("@mapn", mapn);
            pas[1] = new SqlParameter("@mamh", mamh);
            pas[2] = new SqlParameter("@soluongnhap", Int32.Parse(soluongnhap));
            pas[3] = new SqlParameter("@dongianhap", Double.Parse(dongianhap));
            pas[4] = new SqlParameter("@thue",float.Parse(thue));
            pas[5] = new SqlParameter("@mapn_prev",mapn_prev);
            pas[6] = new SqlParameter("@mamh_prev", mamh_prev);

            getdata.MyExecuteNonQuery("updateCTPN", pas);
        }

        /// <summary>
        /// Both codes are needed to delete a single item line rather than every line of the
        /// receipt.
        /// </summary>
        public void deleteCTPN (String mapn,String mamh)//xóa khỏi bảng chi tiết phiếu nhập
        {
            SqlParameter[] pas = new SqlParameter[2];
            pas[0] = new SqlParameter("@mapn", mapn);
            pas[1] = new SqlParameter("@mamh", mamh);
            getdata.MyExecuteNonQuery("deleteCTPN", pas);
        }
        #endregion

        #region report
        public DataSet ReportPN(string mapn)
        {
            // The manufacturer is matched by name, not code, so two manufacturers sharing one name
            // would repeat every line. The select * returns the columns of both sources.
            string query = "select * from View_PhieuNhap inner join NHASANXUAT on NHASANXUAT.TenNSX = View_PhieuNhap.TenNSX where MaPN = '" + escape(mapn) + "'";
            ds = getdata.GetDataSet(query);
            return ds;
        }
        #endregion
    }
}
