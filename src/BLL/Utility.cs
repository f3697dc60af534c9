using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using QLLinhKien.DAL;

namespace QLLinhKien.BLL
{
    /// <summary>
    /// Hàm dùng chung: sinh mã, mã hóa mật khẩu, tìm kiếm trong bảng và định dạng tiền.
    /// </summary>
    class Utility
    {
        private GetData getData = new GetData();

        #region Mã hóa và sinh mã
        /// <summary>
        /// Mã hóa một chiều: MD5 của chuỗi UTF-8, 32 chữ số hex thường.
        /// </summary>
        public string Encrypt(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        /// <summary>
        /// Mã kế tiếp: tên cột bỏ chữ "Ma" đầu, viết hoa (MaMH → MH), rồi số lớn nhất đã dùng cộng 1,
        /// ít nhất 3 chữ số (MH001, MH002 ...). table và column là tên trong code, không phải giá trị người dùng.
        /// </summary>
        public string GenerateCode(string table, string column)
        {
            string prefix = column.ToUpper().StartsWith("MA") ? column.Substring(2).ToUpper() : column.ToUpper();
            int max = 0;
            foreach (DataRow row in getData.GetDataSet("select " + column + " from " + table).Tables[0].Rows)
            {
                string code = row[0].ToString().Trim();
                int number;
                if (code.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && int.TryParse(code.Substring(prefix.Length), out number) && number > max)
                    max = number;
            }
            return prefix + (max + 1).ToString("D3");
        }
        #endregion

        #region Tìm kiếm
        /// <summary>
        /// Mã (cột 0) của các dòng có cột columnIndex chứa key, không phân biệt hoa thường, mỗi mã trong
        /// dấu nháy ('MH001') để ghép vào danh sách IN.
        /// </summary>
        public List<string> GetIndex(string key, string table, int columnIndex)
        {
            List<string> list = new List<string>();
            foreach (DataRow row in getData.GetDataSet("select * from " + table).Tables[0].Rows)
            {
                if (row[columnIndex].ToString().IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    list.Add("'" + row[0].ToString().Replace("'", "''") + "'");
            }
            return list;
        }

        /// <summary>
        /// Bảng mới với các dòng có giá trị cột column (dạng chuỗi theo văn hóa hiện tại) chứa key,
        /// không phân biệt hoa thường.
        /// </summary>
        public DataTable SearchInDataTable(DataTable table, string key, string column)
        {
            DataTable result = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (Convert.ToString(row[column], CultureInfo.CurrentCulture).IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    result.ImportRow(row);
            }
            return result;
        }

        /// <summary>
        /// Các dòng có số ở cột column lớn hơn hoặc bằng value (value viết với dấu chấm thập phân).
        /// </summary>
        public DataTable SearchPaidMin(DataTable table, string value, string column)
        {
            double min = double.Parse(value, CultureInfo.InvariantCulture);
            return SearchPaid(table, column, number => number >= min);
        }

        /// <summary>
        /// Các dòng có số ở cột column nhỏ hơn hoặc bằng value.
        /// </summary>
        public DataTable SearchPaidMax(DataTable table, string value, string column)
        {
            double max = double.Parse(value, CultureInfo.InvariantCulture);
            return SearchPaid(table, column, number => number <= max);
        }

        private DataTable SearchPaid(DataTable table, string column, Func<double, bool> keep)
        {
            DataTable result = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (keep(Convert.ToDouble(row[column])))
                    result.ImportRow(row);
            }
            return result;
        }
        #endregion

        #region Định dạng tiền
        /// <summary>
        /// Làm tròn đến đồng, phân cách hàng nghìn bằng dấu phẩy: 209000.4 → "209,000".
        /// </summary>
        public string RoundedMoney(string text)
        {
            return Math.Round(double.Parse(text)).ToString("#,##0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Bỏ dấu phẩy phân cách hàng nghìn.
        /// </summary>
        public string RemoveComma(string text)
        {
            return text.Replace(",", "");
        }
        #endregion
    }
}
