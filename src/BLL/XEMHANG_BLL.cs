/*
 * Builds queries that list goods joined to their category and manufacturer, with display headers,
 * and runs them through GetData. Each search narrows the same joined query: by a code substring,
 * by codes that Utility.GetIndex finds for a name, category or maker, or by a price range. Every
 * method stores its result in the shared ds field before returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    class XEMHANG_BLL
    {
        private GetData getData = new GetData();
        /// <summary>
        /// Overwritten by every query method, so it points at the DataSet most recently returned.
        /// </summary>
        private DataSet ds = new DataSet();
        private Utility util = new Utility();
        public DataSet load()
        {
            string strSQL;
            // The join is written in the where clause, so goods without a matching category or
            // manufacturer row are left out.
            strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX";
            ds = getData.GetDataSet(strSQL);
            return ds;
        }
        public DataSet SearchMaMH(string key)
        {
            string strSQL;
            // A null key becomes empty, which with the surrounding % wildcards matches every code.
            // Doubling single quotes keeps the key inside the string literal.
            string safeKey = (key ?? "").Replace("'", "''");
            strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH like '%" + safeKey + "%'";
            ds = getData.GetDataSet(strSQL);
            return ds;
        }
        public DataSet SearchTenMH(string key)
        {
            List<string> list = new List<string>();
            // GetIndex is given the key, the table name and 1. Its strings are pasted as they are
            // into the IN list, so they must already be valid SQL values.
            list = util.GetIndex(key, "MATHANG", 1);
            string temp = "";
            // Joins the strings with commas, e.g. [a, b, c] gives "a,b,c". An empty list leaves
            // temp empty.
            for (int i = 0; i < list.Count; i++)
            {
                if (temp == "")
                    temp = list[0];
                else temp = temp + "," + list[i];
            }
            string strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH in (" + temp + ")";
            // With an empty list the query ends in "in ()", which SQL Server rejects. That
            // exception, or any other one, lands in the catch below.
            try
            {
                ds = getData.GetDataSet(strSQL);
            }
            catch
            {
                // The fallback filters on a blank code, so the caller still gets a table with the
                // same columns. An exception here is not caught.
                ds = getData.GetDataSet("select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MaMH =' '");
            }
            return ds;
        }
        public DataSet SearchLoai(string key)
        {
            List<string> list = new List<string>();
            // Same flow as SearchTenMH, but GetIndex searches LOAIHANG and the codes it returns
            // filter MH.MaLoai.
            list = util.GetIndex(key, "LOAIHANG", 1);
            string temp = "";
            for (int i = 0; i < list.Count; i++)
            {
                if (temp == "")
                    temp = list[0];
                else temp = temp + "," + list[i];
            }
            string strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MH.MaLoai in (" + temp + ")";
            try
            {
                ds = getData.GetDataSet(strSQL);
            }
            catch
            {
                ds = getData.GetDataSet("select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MH.MaLoai =' '");
            }
            return ds;

        }
        public DataSet SearchNSX(string key)
        {
            List<string> list = new List<string>();
            // Same flow again, matching manufacturers and filtering MH.MaNSX.
            list = util.GetIndex(key, "NHASANXUAT", 1);
            string temp = "";
            for (int i = 0; i < list.Count; i++)
            {
                if (temp == "")
                    temp = list[0];
                else temp = temp + "," + list[i];
            }
            string strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MH.MaNSX in (" + temp + ")";
            try
            {
                ds = getData.GetDataSet(strSQL);
            }
            catch
            {
                ds = getData.GetDataSet("select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MH.MaNSX =' '");
            }
            return ds;
        }
        /// <summary>
        /// Both bounds are in millions: giatu "1.5" and giaden "3" select prices from 1500000 to
        /// 3000000 inclusive, ordered by price.
        /// </summary>
        public DataSet SearchGia(string giatu, string giaden)
        {
            string strSQL;
            // float.Parse uses the current culture and throws on null or non-numeric text, and
            // that is not caught here.
            strSQL = "select MH.MaMH as [Mã Mặt Hàng], MH.TenMH as [Tên Mặt Hàng], LOAI.TenLoai as [Tên Loại], NSX.TenNSX as [Tên Nhà Sản Xuất], MH.Thue as [Thuế], MH.GiaBan as [Giá Bán], MH.TGBaohanh as [Bảo Hành (Tháng)] from MATHANG MH, NHASANXUAT NSX, LOAIHANG LOAI where MH.MaLoai = LOAI.MaLoai and MH.MaNSX = NSX.MaNSX and MH.GiaBan >= " + (float.Parse(giatu) * 1000000) + " and MH.GiaBan <= " + (float.Parse(giaden) * 1000000)+"order by MH.GiaBan";
            ds = getData.GetDataSet(strSQL);
            return ds;
        }
    }
}
