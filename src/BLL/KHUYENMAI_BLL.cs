/*
 * Reads and writes KHUYENMAI rows, each joined to MATHANG by MaMH and holding NgayBatDau,
 * NgayKetThuc and GiamGia. Read methods build SQL text with values passed through Escape, send it
 * to getData.GetDataSet and return data whose columns carry display aliases, with dates as
 * dd/mm/yyyy text from convert style 103. Writes parse their string inputs to DateTime and float,
 * then pass a command name and SqlParameter array to getData.MyExecuteNonQuery. The date lookups
 * each return one value from a top 1 row, giving an empty string or true instead when the query or
 * parse throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace QLLinhKien.BLL
{
    class KHUYENMAI_BLL
    {
        private DAL.GetData getData = new DAL.GetData();
        private Utility util = new Utility();
        /// <summary>
        /// Each query method stores its result here before returning it, so the field keeps only
        /// the latest result.
        /// </summary>
        private DataSet ds = new DataSet();

        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. it's becomes
        /// it''s; null becomes an empty string.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public DataSet load()
        {
            string sql = "select KHUYENMAI.MaMH as [Mã Mặt Hàng], TenMH as [Tên Mặt Hàng], convert(varchar,NgayBatDau,103) [Khuyến Mãi Từ], convert(varchar,NgayKetThuc,103) as [Khuyến Mãi Đến], GiamGia as [Giảm Giá] from KHUYENMAI inner join MATHANG on MATHANG.MaMH = KHUYENMAI.MaMH";
            ds = getData.GetDataSet(sql);
            return ds;
        }

        /// <summary>
        /// Loads every row for one MaMH, then keeps in memory only those whose range covers date,
        /// start and end days included. Both the dd/mm/yyyy column text and date go through
        /// DateTime.Parse with the current culture.
        /// </summary>
        public DataTable loadKM(string mamh, string date)
        {
            string sql = "select MATHANG.MaMH as [Mã Mặt Hàng], TenMH as [Tên Mặt Hàng], convert(varchar,NgayBatDau,103) [Khuyến Mãi Từ], convert(varchar,NgayKetThuc,103) as [Khuyến Mãi Đến], GiamGia as [Giảm Giá] from KHUYENMAI inner join MATHANG on MATHANG.MaMH = KHUYENMAI.MaMH where MATHANG.MaMh = '" + Escape(mamh) + "'";
            ds = getData.GetDataSet(sql);
            DataTable myTable = ds.Tables[0];
            for (int i = 0; i < myTable.Rows.Count; i++)
            {
                DataRow row = myTable.Rows[i];
                // A row is dropped when it starts after date or ends before it; e.g. a row from
                // the 1st to the 10th is kept for the 10th and dropped for the 11th.
                if (DateTime.Parse(row["Khuyến Mãi Từ"].ToString()) > DateTime.Parse(date) || DateTime.Parse(row["Khuyến Mãi Đến"].ToString()) < DateTime.Parse(date))
                {
                    myTable.Rows.Remove(row);
                    // Removing shifts the next row down into index i, so i steps back to test that
                    // row instead of skipping it.
                    i--;
                }
            }
            return myTable;
        }

        /// <summary>
        /// The parses run before anything is sent, so text that DateTime.Parse or float.Parse
        /// rejects throws FormatException and nothing is written.
        /// </summary>
        public void insertKM(string mamh, string ngaybatdau, string ngayketthuc, string giamgia)
        {
            SqlParameter[] myPram = new SqlParameter[4];
            myPram[0] = new SqlParameter("@mamh", mamh);
            myPram[1] = new SqlParameter("@ngaybatdau", DateTime.Parse(ngaybatdau));
            myPram[2] = new SqlParameter("@ngayketthuc", DateTime.Parse(ngayketthuc));
            myPram[3] = new SqlParameter("@giamgia", float.Parse(giamgia));

            getData.MyExecuteNonQuery("insertKM", myPram);
        }

        /// <summary>
        /// The _prev values carry the row's old MaMH and dates alongside the new ones, all in one
        /// updateKM call.
        /// </summary>
        public void updateKM(string mamh_prev, string ngaybatdau_prev, string ngayketthuc_prev, string mamh, string ngaybatdau, string ngayketthuc, string giamgia)
        {

            SqlParameter[] myPram = new SqlParameter[7];
            myPram[0] = new SqlParameter("@mamh", mamh);
            myPram[1] = new SqlParameter("@ngaybatdau", DateTime.Parse(ngaybatdau));
            myPram[2] = new SqlParameter("@ngayketthuc", DateTime.Parse(ngayketthuc));
            myPram[3] = new SqlParameter("@giamgia", float.Parse(giamgia));
            myPram[4] = new SqlParameter("@mamh_prev", mamh_prev);
            myPram[5] = new SqlParameter("@ngaybatdau_prev", DateTime.Parse(ngaybatdau_prev));
            myPram[6] = new SqlParameter("@ngayketthuc_prev", DateTime.Parse(ngayketthuc_prev));
            getData.MyExecuteNonQuery("updateKM", myPram);
        }

        public void deleteKM(string mamh, string ngaybatdau, string ngayketthuc)
        {
            SqlParameter[] myPram = new SqlParameter[3];
            myPram[0] = new SqlParameter("@mamh", mamh);
            myPram[1] = new SqlParameter("@ngaybatdau", DateTime.Parse(ngaybatdau));
            myPram[2] = new SqlParameter("@ngayketthuc", DateTime.Parse(ngayketthuc));
            getData.MyExecuteNonQuery("deleteKM", myPram);
        }

        public DataSet SearchMaMH(string key)
        {
            string sql = "select MATHANG.MaMH as [Mã MH], TenMH as [Tên Mặt Hàng], convert(varchar,NgayBatDau,103) [Khuyến Mãi Từ], convert(varchar,NgayKetThuc,103) as [Khuyến Mãi Đến], GiamGia as [Giảm Giá] from KHUYENMAI inner join MATHANG on MATHANG.MaMH = KHUYENMAI.MaMH where MATHANG.MaMh like '%" + Escape(key) + "%'";
            ds = getData.GetDataSet(sql);
            return ds;
        }

        /// <summary>
        /// Gets MaMH codes from util.GetIndex for key and loads the rows whose MaMH is in that
        /// list.
        /// </summary>
        public DataSet SearchTenMH(string key)
        {
            List<string> lstMaMH = new List<string>();
            lstMaMH = util.GetIndex(key, "MATHANG", 1);
            string mangma = "";
            for (int i = 0; i < lstMaMH.Count; i++)
            {
                // The first code starts the list and later ones are appended after commas. For
                // example, codes 'MH003' and 'MH007' give "'MH003','MH007'".
                if (mangma == "") mangma = lstMaMH[0];
                else mangma = mangma + "," + lstMaMH[i];
            }
            // GetIndex quotes each code, so the list goes straight into the IN clause.
            string sql = "select MATHANG.MaMH as [Mã MH], TenMH as [Tên Mặt Hàng], convert(varchar,NgayBatDau,103) [Khuyến Mãi Từ], convert(varchar,NgayKetThuc,103) as [Khuyến Mãi Đến], GiamGia as [Giảm Giá] from KHUYENMAI inner join MATHANG on MATHANG.MaMH = KHUYENMAI.MaMH where MATHANG.MaMH in (" + mangma + ")";
            try
            {
                ds = getData.GetDataSet(sql);
            }
            catch
            {
                // When GetDataSet throws, e.g. on the in () left by an empty code list, this query
                // returns the same columns filtered on a single-space MaMH, so callers still get a
                // table with the expected headers.
                ds = getData.GetDataSet("select MATHANG.MaMH as [Mã MH], TenMH as [Tên Mặt Hàng], convert(varchar,NgayBatDau,103) [Khuyến Mãi Từ], convert(varchar,NgayKetThuc,103) as [Khuyến Mãi Đến], GiamGia as [Giảm Giá] from KHUYENMAI inner join MATHANG on MATHANG.MaMH = KHUYENMAI.MaMH where MATHANG.MaMH = ' '");
            }
            return ds;
        }

        /// <summary>
        /// Returns true when the latest NgayKetThuc for MaMH is before date; e.g. a latest end on
        /// the 10th gives true for the 12th and false for the 10th.
        /// </summary>
        public bool CheckEnd(string MaMH, string date)
        {
            string sql = "select top 1 ngayketthuc from KHUYENMAI where MaMH = '" + Escape(MaMH) + "' order by ngayketthuc desc";
            try
            {
                string endday = getData.GetDataSet(sql).Tables[0].Rows[0][0].ToString();
                if (DateTime.Parse(endday.Trim()) < DateTime.Parse(date.Trim()))
                    return true;
                return false;
            }
            catch
            {
                // No row for MaMH makes Rows[0] throw, as does text that will not parse, and both
                // give true.
                return true;
            }
        }

        /// <summary>
        /// Returns the latest NgayKetThuc for MaMH as text, or an empty string when there is no row
        /// or the query throws.
        /// </summary>
        public string GetEndDay(string MaMH)
        {

            string sql = "select top 1 ngayketthuc from KHUYENMAI where MaMH = '" + Escape(MaMH) + "' order by ngayketthuc desc";
            try
            {
                return getData.GetDataSet(sql).Tables[0].Rows[0][0].ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the latest NgayKetThuc strictly before date, or an empty string; date goes into
        /// the SQL as a quoted literal.
        /// </summary>
        public string GetStartDayMin(string mamh, string date)
        {
            string sql = "select top 1 ngayketthuc from KHUYENMAI where MaMH = '" + Escape(mamh) + "' and NgayKetThuc < '" + Escape(date) + "' order by ngayketthuc desc";
            try
            {
                return getData.GetDataSet(sql).Tables[0].Rows[0][0].ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns NgayBatDau from a row starting strictly after date, taking the first row by
        /// ascending NgayKetThuc, or an empty string when none exists or the query throws.
        /// </summary>
        public string GetEndDayMax(string mamh, string date)
        {
            string sql = "select top 1 ngaybatdau from KHUYENMAI where MaMH = '" + Escape(mamh) + "' and NgayBatDau > '" + Escape(date) + "' order by ngayketthuc asc";
            try
            {
                return getData.GetDataSet(sql).Tables[0].Rows[0][0].ToString();
            }
            catch
            {
                return "";
            }
        }
    }
}
