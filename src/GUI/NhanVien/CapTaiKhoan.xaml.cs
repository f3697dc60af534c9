/*
 * A dialog that creates a login account for employee strMaNV. Save runs CheckCondition, then reads
 * a value from the role strMaCV through loadQuyen and stores the account name, the password passed
 * through util.Encrypt, the employee code and that value, then reports success and closes. A
 * failed check turns its box yellow, and the box goes back to white as soon as the user edits it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for CapTaiKhoan.xaml
    /// </summary>
    public partial class CapTaiKhoan : Window
    {
        private string strMaNV;
        private string strMaCV;
        /// <summary>
        /// Returns true when input is invalid. Checks run in a fixed order and stop at the first
        /// failure, so each click shows at most one message.
        /// </summary>
        public bool CheckCondition()
        {
            bool flag = false;
            if (txtTaiKhoan.Text.Trim() == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập Tài Khoản", "Thông Báo");
                txtTaiKhoan.Background = Brushes.Yellow;
                txtTaiKhoan.Focus();
                return flag;
            }
            else if (txtTaiKhoan.Text.Length < 3 || txtTaiKhoan.Text.Length > 20)
            {
                flag = true;
                MessageBox.Show("Tài khoản đăng ký phải dài hơn 3 ký tự và ngắn hơn 20 ký tự", "Thông Báo");
                txtTaiKhoan.Background = Brushes.Yellow;
                txtTaiKhoan.Focus();
                return flag;
            }
            else if (pBMatKhau.Password.Trim() == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập vào mật khẩu", "Thông Báo");
                pBMatKhau.Background = Brushes.Yellow;
                pBMatKhau.Focus();
                return flag;
            }
            else if (pBMatKhau.Password.Length < 5 || pBMatKhau.Password.Length > 12)
            {
                flag = true;
                MessageBox.Show("Mật khẩu phải nhiều hơn 5 ký tự và ít hơn 12 ký tự", "Thông Báo");
                pBMatKhau.Background = Brushes.Yellow;
                pBMatKhau.Focus();
                return flag;
            }
            else if (pBXacNhan.Password.Trim() == "")
            {
                flag = true;
                MessageBox.Show("Chưa xác nhận lại mật khẩu", "Thông Báo");
                pBXacNhan.Background = Brushes.Yellow;
                pBXacNhan.Focus();
                return flag;
            }
            else if (this.pBMatKhau.Password != this.pBXacNhan.Password)
            {
                flag = true;
                MessageBox.Show("Mật khẩu xác nhận không chính xác", "Thông Báo");
                pBXacNhan.Background = Brushes.Yellow;
                pBXacNhan.Focus();
                return flag;
            }
            return flag;
        }
        Utility util = new Utility();
        QUANTRI_BLL quantri = new QUANTRI_BLL();
        CHUCVU_BLL chucvu = new CHUCVU_BLL();
        public CapTaiKhoan(string strMaNV,string strMaCV)
        {
            this.strMaNV = strMaNV;
            this.strMaCV = strMaCV;
            InitializeComponent();
        }
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            if (this.CheckCondition())
            {
                return;
            }
            else
            {
                // Assumes loadQuyen returns at least one row for strMaCV. The second column of
                // that first row is what gets stored with the account.
                string strChucVu = (chucvu.loadQuyen(strMaCV)).Tables[0].Rows[0][1].ToString();
                // The account name is stored untrimmed, as it was validated, and the password goes
                // through util.Encrypt before being stored.
                quantri.insertQT(txtTaiKhoan.Text, util.Encrypt(pBMatKhau.Password), strMaNV, strChucVu);
                MessageBox.Show("Cấp tài khoản cho nhân viên thành công", "Thông Báo");
                this.Close();
            }
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clears the yellow highlight left by a failed check once the user edits the field.
        /// </summary>
        private void txtTaiKhoan_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtTaiKhoan.Background = Brushes.White;
        }

        private void pBMatKhau_PasswordChanged(object sender, RoutedEventArgs e)
        {
            pBMatKhau.Background = Brushes.White;
        }

        private void pBXacNhan_PasswordChanged(object sender, RoutedEventArgs e)
        {
            pBXacNhan.Background = Brushes.White;
        }
    }
}
