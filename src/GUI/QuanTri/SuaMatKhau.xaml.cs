/*
 * Changes the password of the account named by strTaiKhoan. CheckCondition reloads that account
 * and requires the old password, once passed through Encrypt, to match the stored value. It then
 * requires a new password of 5 to 12 characters, typed the same way twice. The first failure is
 * shown and its box turned yellow. Only when every check passes does btnDoi_Click call
 * changePassword and close the window.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SqlClient;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.QuanTri
{
    /// <summary>
    /// Interaction logic for SuaMatKhau.xaml
    /// </summary>
    public partial class SuaMatKhau : Window
    {
        QUANTRI_BLL quantri = new QUANTRI_BLL();
        Utility util = new Utility();
        string strTaiKhoan;

        /// <summary>
        /// Hàm xử lý kiểm tra dữ liệu
        /// </summary>
        private bool CheckCondition()
        {
            bool result = false;
            // The account row is fetched on every check, even when the old-password box is empty,
            // and a missing account counts as a wrong old password. The stored value is trimmed
            // before the comparison; the typed one is not.
            DataTable tk = quantri.loadTK(strTaiKhoan).Tables[0];
            if (this.pBMatKhauCu.Password.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập mật khẩu cũ", "Thông Báo");
                this.pBMatKhauCu.Background = Brushes.Yellow;
                this.pBMatKhauCu.Focus();
                return result;
            }
            else if (tk.Rows.Count == 0 || tk.Rows[0]["MatKhau"].ToString().Trim() != util.Encrypt(this.pBMatKhauCu.Password))
            {
                // Mật khẩu cũ so với mật khẩu đã lưu, như khi đăng nhập.
                result = true;
                MessageBox.Show("Mật khẩu cũ không chính xác", "Thông Báo");
                this.pBMatKhauCu.Background = Brushes.Yellow;
                this.pBMatKhauCu.Focus();
                return result;
            }
            else if (this.pBMatKhauMoi.Password.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập mật khẩu mới", "Thông Báo");
                this.pBMatKhauMoi.Background = Brushes.Yellow;
                this.pBMatKhauMoi.Focus();
                return result;
            }
            else if(this.pBMatKhauMoi.Password.Length < 5 || this.pBMatKhauMoi.Password.Length > 12)
            {
                // This branch runs when the untrimmed length is outside 5 to 12 inclusive: "abcd"
                // fails, while "abcde" or a 12-character password passes.
                result = true;
                MessageBox.Show("Mật khẩu phải dài hơn 5 ký tự và ngắn hơn 12 ký tự", "Thông Báo");
                this.pBMatKhauMoi.Background = Brushes.Yellow;
                this.pBMatKhauMoi.Focus();
                return result;
            }
            else if (this.pBXacNhanMatKhau.Password.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa xác nhận mật khẩu", "Thông Báo");
                this.pBXacNhanMatKhau.Background = Brushes.Yellow;
                this.pBXacNhanMatKhau.Focus();
                return result;
            }
            else if(this.pBMatKhauMoi.Password != this.pBXacNhanMatKhau.Password)
            {
                // The confirmation must equal the new password exactly, with no trimming. This
                // branch has no early return and relies on the final return.
                result = true;
                MessageBox.Show("Xác nhận mật khẩu không chính xác", "Thông Báo");
                this.pBXacNhanMatKhau.Background = Brushes.Yellow;
                this.pBXacNhanMatKhau.Focus();
            }
            return result;
        }

        //##CONSTRUCTOR
        public SuaMatKhau(string strTaiKhoan)
        {
            this.strTaiKhoan = strTaiKhoan;
            InitializeComponent();
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn vào button Hủy
        /// </summary>
        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn vào button Đổi
        /// </summary>
        private void btnDoi_Click(object sender, RoutedEventArgs e)
        {
            if (CheckCondition() == true)
            {
                return;
            }
            else
            {
                // The new password is passed exactly as typed, and only after CheckCondition has
                // returned false.
                quantri.changePassword(strTaiKhoan, this.pBMatKhauMoi.Password);
                Close();
            }
        }
    }
}
