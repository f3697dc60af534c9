/*
 * Serves PHIEUBAOHANH rows through GetData. load joins NHANVIEN and KHACHHANG so the grid shows
 * names instead of codes. loadTenMH lists one slip's items with their notes, and deletePBH runs
 * the deletePBH command for a slip code.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class PHIEUBAOHANH_BLL
    {
        GetData getData = new GetData();
        DataSet ds = new DataSet();

        public DataSet load()
        {
            // These are inner joins, so a slip whose employee or customer code has no match is
            // left out of the list.
            string sql = "select PHIEUBAOHANH.MaPBH as [Mã Phiếu Bảo Hành], NHANVIEN.TenNV as [Tên Nhân Viên], KHACHHANG.TenKH as [Tên Khách Hàng], PHIEUBAOHANH.NgayBaoHanh as [Ngày Bảo Hành] from PHIEUBAOHANH, NHANVIEN, KHACHHANG where PHIEUBAOHANH.MaNV = NHANVIEN.MaNV and PHIEUBAOHANH.MaKH = KHACHHANG.MaKH";
            ds = getData.GetDataSet(sql);
            return ds;
        }

        /// <summary>
        /// Các mặt hàng của phiếu bảo hành
        /// </summary>
        public DataSet loadTenMH(string mapbh)
        {
            // Joins CT_PHIEUBAOHANH to MATHANG on MaMH so each line shows the item name. An
            // unknown slip code gives an empty table.
            string sql = "select MATHANG.TenMH as [Tên Mặt Hàng], CT_PHIEUBAOHANH.GhiChu as [Ghi Chú] from CT_PHIEUBAOHANH, MATHANG where CT_PHIEUBAOHANH.MaMH = MATHANG.MaMH and CT_PHIEUBAOHANH.MaPBH = @mapbh";
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@mapbh", mapbh);
            ds = getData.GetDataSet(sql, param);
            return ds;
        }

        /// <summary>
        /// Xóa phiếu cùng các dòng của nó
        /// </summary>
        public void deletePBH(string mapbh)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@mapbh", mapbh);
            getData.MyExecuteNonQuery("deletePBH", param);
        }
    }
}
