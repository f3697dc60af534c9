/*
 * Reads and writes the MATHANG item table for the rest of the program. The load and search methods
 * build SELECT queries whose columns carry Vietnamese display aliases and return the DataSet that
 * GetData fills. The insert, update and delete methods pack their arguments into SqlParameter
 * arrays and run stored procedures through GetData.MyExecuteNonQuery. Each query method stores its
 * result in the shared ds field before returning it, so callers get the DataSet from their own
 * call.
 */
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.DAL;
using System;
using System.Windows;
using System.Collections.Generic;
namespace QLLinhKien.BLL
{
    class MATHANG_BLL
    {
        private GetData getData = new GetData();
        /// <summary>
        /// Replaced by every query method with the new DataSet that GetData creates, so a DataSet
        /// already returned to a caller is not changed by a later call.
        /// </summary>
        private DataSet ds = new DataSet();
        private Utility util = new Utility();

        #region Hàm tự tạo đặc biệt
        public DataSet load()
        {
            // The joins in the WHERE clause act as inner joins, so an item whose MaLoai, MaNSX or
            // MaNuocSX has no matching row is left out of the result.
            string mySQL = "select MATHANG.MaMH as [Mã Mặt Hàng], MATHANG.TenMH as [Tên Mặt Hàng], LOAIHANG.TenLoai as [Tên Loại], " + "NHASANXUAT.TenNSX as [Tên Nhà Sản Xuất], MATHANG.GiaMua as [Giá Nhập], MATHANG.GiaBan as [Giá Bán], MATHANG.Thue as [Thuế], MATHANG.TGBaohanh as [Bảo Hành (Tháng)], NUOCSX.TenNuocSX as [Tên Nước Sản Xuất] " + "from MATHANG, NHASANXUAT, LOAIHANG, NUOCSX where MATHANG.MaLoai = LOAIHANG.MaLoai and " + "MATHANG.MaNSX = NHASANXUAT.MaNSX and MATHANG.MaNuocSX = NUOCSX.MaNuocSX";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }
        
        //Hàm Lấy mã mặt hàng và tên mặt hàng
        public DataSet loadTenMH()
        {
            // Column order matters: BanHangInput reads this result by position, with code at index
            // 0, name at 1 and price at 2.
            string mySQL = "select MATHANG.MaMH as [Mã Mặt Hàng], MATHANG.TenMH as [Tên Mặt Hàng], MATHANG.GiaBan as [Giá Bán] from MATHANG";
            ds = getData.GetDataSet(mySQL);
            return ds;
        }

        //Lấy tên,giá mua và tỉ lệ thuế theo nhà sản xuất
        public DataSet loadTenMH_NSX(string mansx)
        {
            string mySQL = "select MATHANG.MaMH as [Mã Mặt Hàng], MATHANG.TenMH as [Tên Mặt Hàng], MATHANG.GiaMua as [Giá Nhập], MATHANG.Thue as [Thuế] from MATHANG, NHASANXUAT " + "where MATHANG.MaNSX = NHASANXUAT.MaNSX and " + "MATHANG.MaNSX = @mansx";
            SqlParameter[] sp = new SqlParameter[1];
            // A null mansx is sent as DBNull, and an equality test against NULL matches nothing
            // under standard SQL, so the result is then an empty table.
            sp[0] = new SqlParameter("@mansx", (object)mansx ?? DBNull.Value);
            ds = getData.GetDataSet(mySQL, sp);
            return ds;
        }

        #endregion
        #region Thêm sửa xóa mặt hàng
        /// <summary>
        /// Only thue is parsed here, as a float. A non-numeric value throws FormatException before
        /// the procedure runs. The other values go to the procedure as strings.
        /// </summary>
        public void insertMH(string mamh, string maloai, string tenmh, string mansx, string giamua, string giaban, string thue, string tgbaohanh, string manuocsx)
        {
            SqlParameter[] sp = new SqlParameter[9];
            sp[0] = new SqlParameter("@mamh", mamh);
            sp[1] = new SqlParameter("@maloai", maloai);
            sp[2] = new SqlParameter("@tenmh", tenmh);
            sp[3] = new SqlParameter("@mansx", mansx);
            sp[4] = new SqlParameter("@giamua", giamua);
            sp[5] = new SqlParameter("@giaban", giaban);
            sp[6] = new SqlParameter("@thue", float.Parse(thue));
            sp[7] = new SqlParameter("@tgbaohanh", tgbaohanh); ;
            sp[8] = new SqlParameter("@manuocsx", manuocsx);
            getData.MyExecuteNonQuery("insertMH", sp);
        }

        public void updateMH(string mamh_prev, string mamh, string maloai, string tenmh, string mansx, string giamua, string giaban, string thue, string tgbaohanh, string manuocsx)
        {
            SqlParameter[] sp = new SqlParameter[10];
            sp[1] = new SqlParameter("@mamh", mamh);
            sp[2] = new SqlParameter("@maloai", maloai);
            sp[3] = new SqlParameter("@tenmh", tenmh);
            sp[4] = new SqlParameter("@mansx", mansx);
            sp[5] = new SqlParameter("@giamua", giamua);
            sp[6] = new SqlParameter("@giaban", giaban);
            sp[7] = new SqlParameter("@thue", float.Parse(thue));
            sp[8] = new SqlParameter("@tgbaohanh", tgbaohanh);
            sp[9] = new SqlParameter("@manuocsx", manuocsx);
            // Filled last, but the procedure binds parameters by name, so position in the array
            // does not matter. It carries the item's current code alongside the possibly new
            // @mamh.
            sp[0] = new SqlParameter("@mamh_prev", mamh_prev);
            getData.MyExecuteNonQuery("updateMH", sp);
        }

        public void deleteMH(string mamh)
        {
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@mamh", mamh);
            getData.MyExecuteNonQuery("deleteMH", sp);
        }
        #endregion
        #region Tìm kiếm hàng
        /// <summary>
        /// Searches by code only and joins three tables, so unlike load the result has no country
        /// column.
        /// </summary>
        public DataSet SearchMaMH(string key)
        {
            string mySQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], "
                             + "NSX.TenNSX as [Tên Nhà Sản Xuất], MH.GiaMua as [Giá Nhập], MH.GiaBan as [Giá Bán], MH.Thue as [Thuế], MH.TGBaohanh as [Bảo Hành (Tháng)] "
                             + "from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI "
                             + "where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH like @key";
            SqlParameter[] sp = new SqlParameter[1];
            // The key is wrapped in wildcards, so it matches codes that contain it anywhere: "12"
            // becomes "%12%" and matches "A120".
            sp[0] = new SqlParameter("@key", "%" + key + "%");
            ds = getData.GetDataSet(mySQL, sp);
            return ds;
        }

        /// <summary>
        /// Gets matching item codes from Utility.GetIndex, joins them into a comma-separated list
        /// and places that list inside an IN clause.
        /// </summary>
        public DataSet SearchTenMH(string key)
        {
            List<string> list = new List<string>();
            list = util.GetIndex(key, "MATHANG",1);
            string strMaMH = "";
            // At i = 0 the string is empty, so it takes list[0]. Each later item is appended after
            // a comma: ["5","9"] gives "5,9".
            for (int i = 0; i < list.Count; i++)
                if (strMaMH == "")
                    strMaMH = list[0];
                else
                    strMaMH = strMaMH + "," + list[i];
            string mySQL = "select MH.MaMH as [Mã MH], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], "
                             + "NSX.TenNSX as [Tên Nhà Sản Xuất], MH.GiaMua as [Giá Nhập], MH.GiaBan as [Giá Bán], MH.Thue as [Thuế], MH.TGBaohanh as [Bảo Hành (Tháng)] "
                             + "from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI "
                             + "where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH in (" + strMaMH + ")";
            // With no matches the text becomes "IN ()", which SQL Server rejects. The catch then
            // runs the same column layout with MaMH = ' ', returning a table with the expected
            // columns.
            try
            {
                ds = getData.GetDataSet(mySQL);
            }
            catch
            {
                ds = getData.GetDataSet("select MH.MaMH as [Mã MH], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], "
                             + "NSX.TenNSX as [Tên Nhà Sản Xuất], MH.GiaMua as [Giá Nhập], MH.GiaBan as [Giá Bán], MH.Thue as [Thuế], MH.TGBaohanh as [Bảo Hành (Tháng)] "
                             + "from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI "
                             + "where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH =' '");
            }            
            return ds;
        }

        #endregion

        //Hàm Lấy thời gian bảo hành theo mã mặt hàng 
        public string GetTGBH(string mamh)
        {
            // The mamh must exist. With no matching row, Rows[0] throws instead of returning an
            // empty string.
            string mySQL = "select * from MATHANG where MaMH = @mamh";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = new SqlParameter("@mamh", (object)mamh ?? DBNull.Value);
            ds = getData.GetDataSet(mySQL, sp);
            return ds.Tables[0].Rows[0]["TGBaoHanh"].ToString();
        }
    }
}
