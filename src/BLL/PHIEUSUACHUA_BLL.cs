/*
 * Reads and writes repair tickets (PHIEUSUACHUA) and their detail lines (CT_PHIEUSUACHUA) through
 * GetData. The two load methods build SELECT text with Vietnamese column aliases and return the
 * resulting DataSet for grid binding, also storing it in the shared ds field. The six write
 * methods pack their arguments into SqlParameter arrays and hand them, with an operation name, to
 * MyExecuteNonQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using QLLinhKien.BLL;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class PHIEUSUACHUA_BLL
    {
        GetData getData = new GetData();
        Utility util = new Utility();
        /// <summary>
        /// Holds whichever DataSet the last load or loadTenMH call produced; each call overwrites
        /// it, so one instance never keeps both result sets at once.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// Hiển thị thông tin phiếu sửa chữa lên datagrid
        /// </summary>
        /// <returns>Bảng phiếu sửa chữa</returns>
        public DataSet load()
        {
            // The join is written as WHERE conditions over three tables, so a ticket whose MaNV or
            // MaKH has no matching employee or customer row is left out of the result.
            string sql  = "select PHIEUSUACHUA.MaPSC as [Mã Phiếu Sửa Chữa], NHANVIEN.TenNV as [Tên Nhân Viên], PHIEUSUACHUA.NgayLapPhieu as [Ngày Sửa Chữa], KHACHHANG.TenKH as [Tên Khách Hàng] from PHIEUSUACHUA, NHANVIEN, KHACHHANG where PHIEUSUACHUA.MaNV = NHANVIEN.MaNV and PHIEUSUACHUA.MaKH = KHACHHANG.MaKH ";
            ds = getData.GetDataSet(sql);
            return ds;
        }


        /// <summary>
        /// Hiển thị thông tin chi tiết phiếu sửa chữa 
        /// </summary>
        /// <returns>Bảng chi tiết phiếu sửa chữa</returns>
        public DataSet loadTenMH(string mapsc)
        {

            // The ticket code is embedded as a quoted literal: null becomes an empty string and
            // each single quote is doubled, so PSC'1 is sent as 'PSC''1'.
            string sql = "select MATHANG.TenMH as [Tên Mặt Hàng], CT_PHIEUSUACHUA.DonGia as [Đơn Giá], CT_PHIEUSUACHUA.GhiChu as [Ghi Chú] from CT_PHIEUSUACHUA, MATHANG where CT_PHIEUSUACHUA.MaMH = MATHANG.MaMH and MaPSC = '" + (mapsc ?? "").Replace("'", "''") + "' ";
            ds = getData.GetDataSet(sql);
            return ds;
        }

        public void insertPSC(string mapsc, string manv, string ngaylapphieu, string makh)
        {
            // Every value is passed as a string, so each parameter's type is inferred as NVarChar;
            // any conversion of ngaylapphieu to a date happens on the database side.
            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter("@mapsc", mapsc);
            param[1] = new SqlParameter("@manv", manv);
            param[2] = new SqlParameter("@ngaylapphieu", ngaylapphieu);
            param[3] = new SqlParameter("@makh", makh);

            getData.MyExecuteNonQuery("insertPSC", param);
        }

        public void updatePSC( string mapsc_prev, string mapsc, string manv, string ngaylapphieu, string makh)
        {
            // The old code is sent as its own parameter, @mapsc_prev, separate from the edited
            // @mapsc.
            SqlParameter[] param = new SqlParameter[5];
            param[0] = new SqlParameter("@mapsc", mapsc);
            param[1] = new SqlParameter("@manv", manv);
            param[2] = new SqlParameter("@ngaylapphieu", ngaylapphieu);
            param[3] = new SqlParameter("@makh", makh);
            param[4] = new SqlParameter("@mapsc_prev", mapsc_prev);

            getData.MyExecuteNonQuery("updatePSC", param);

        }

        public void deletePSC(string mapsc)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@mapsc", mapsc);

            getData.MyExecuteNonQuery("deletePSC", param);

        }

         public void insertCTPSC(string mapsc, string mamh, string dongia, string ghichu)
         {
             SqlParameter[] param = new SqlParameter[4];
             param[0] = new SqlParameter("@mapsc", mapsc);
             param[1] = new SqlParameter("@mamh", mamh);
             param[2] = new SqlParameter("@dongia", dongia);
             // dongia is sent as text as well; any conversion to a number happens on the database
             // side.
             param[3] = new SqlParameter("@ghichu",ghichu); 

             getData.MyExecuteNonQuery("insertCTPSC", param);
         }
        
         public void updateCTPSC( string mapsc_prev, string mamh_prev, string mapsc, string mamh, string dongia, string ghichu)
         {
             SqlParameter[] param = new SqlParameter[6];
             param[0] = new SqlParameter("@mapsc", mapsc);
             param[1] = new SqlParameter("@mamh", mamh);
             param[2] = new SqlParameter("@dongia",dongia); 
             param[3] = new SqlParameter("@ghichu", ghichu);
             param[4] = new SqlParameter("@mapsc_prev", mapsc_prev);
             param[5] = new SqlParameter("@mamh_prev", mamh_prev);
             getData.MyExecuteNonQuery("updateCTPSC", param);

         }

         public void deleteCTPSC(string mapsc, string mamh)
         {
             SqlParameter[] param = new SqlParameter[2];
             param[0] = new SqlParameter("@mapsc", mapsc);
             param[1] = new SqlParameter("@mamh", mamh);

             getData.MyExecuteNonQuery("deleteCTPSC", param);

         }
    
}
}
