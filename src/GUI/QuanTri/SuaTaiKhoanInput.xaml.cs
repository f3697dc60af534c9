/*
 * Dialog that edits an existing login account's name, password and permission. Window_Loaded shows
 * the old account name and preselects the account's current permission from QUANTRI_BLL.getPower.
 * Save runs CheckCondition, looks up the account's employee code with loadTK, and calls updateQT
 * with the new name, the password passed through util.Encrypt, and the chosen permission. It then
 * reloads the caller's grid. The three change handlers clear the yellow highlight that a failed
 * check leaves on a field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.QuanTri
{
    /// <summary>
    /// Interaction logic for SuaTaiKhoanInput.xaml
    /// </summary>
    public partial class SuaTaiKhoanInput : Window
    {
        private QUANTRI_BLL quantri = new QUANTRI_BLL();
        private QUYEN_BLL quyen = new QUYEN_BLL();
        private DataGrid dgTaiKhoan;
        /// <summary>
        /// Name of the account being edited; it is the lookup key for loadTK and getPower and the
        /// first argument to updateQT.
        /// </summary>
        private string strUserAcc;

        private Utility util = new Utility();

        public SuaTaiKhoanInput(DataGrid dgTaiKhoan, string strUserAcc)
        {
            this.dgTaiKhoan = dgTaiKhoan;
            this.strUserAcc = strUserAcc;
            InitializeComponent();
        }

        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            if (CheckCondition() == true)
            {
                return;
            }
            else
            {
                // Reads MaNV from the first row returned for the old account name and trims it,
                // then passes it back unchanged, so the employee link is carried over.
                string maNVMoi = quantri.loadTK(strUserAcc).Tables[0].Rows[0]["MaNV"].ToString().Trim();

                // The password reaches updateQT only after util.Encrypt; the chosen permission
                // value is trimmed, just as MaNV is.
                quantri.updateQT(strUserAcc, txtTaiKhoanMoi.Text, util.Encrypt(pBMatKhauMoi.Password), maNVMoi, cbQuyen.SelectedValue.ToString().Trim());

                dgTaiKhoan.ItemsSource = quantri.load().Tables[0].DefaultView;
                this.Close();
            }

        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private bool CheckCondition()
        {
            bool flag = false;
            // The account name is not trimmed before this check, so a name made only of spaces
            // passes.
            if (txtTaiKhoanMoi.Text == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập vào tài khoản mới", "Thông Báo");
                txtTaiKhoanMoi.Background = Brushes.Yellow;
                txtTaiKhoanMoi.Focus();
                return flag;
            }
            else if (pBMatKhauMoi.Password == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập mật khẩu mới", "Thông Báo");
                pBMatKhauMoi.Background = Brushes.Yellow;
                pBMatKhauMoi.Focus();
                return flag;
            }
            else if (pBMatKhauMoi.Password.Length < 5 || pBMatKhauMoi.Password.Length > 12)
            {
                flag = true;
                MessageBox.Show("Mật khẩu phải dài hơn 5 ký tự và ngắn hơn 12 ký tự", "Thông Báo");
                pBMatKhauMoi.Background = Brushes.Yellow;
                pBMatKhauMoi.Focus();
                return flag;
            }
            else if (pBXacNhan.Password == "")
            {
                flag = true;
                MessageBox.Show("Chưa xác nhận mật khẩu", "Thông Báo");
                pBXacNhan.Background = Brushes.Yellow;
                pBXacNhan.Focus();
                return flag;
            }
            else if (pBMatKhauMoi.Password != pBXacNhan.Password)
            {
                flag = true;
                MessageBox.Show("Xác nhận mật khẩu không chính xác", "Thông Báo");
                pBXacNhan.Background = Brushes.Yellow;
                pBXacNhan.Focus();
                return flag;
            }
            return flag;
        }

        private void txtTaiKhoanMoi_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtTaiKhoanMoi.Background = Brushes.White;
        }

        private void pBMatKhauMoi_PasswordChanged(object sender, RoutedEventArgs e)
        {
            pBMatKhauMoi.Background = Brushes.White;
        }

        private void pBXacNhan_PasswordChanged(object sender, RoutedEventArgs e)
        {
            pBXacNhan.Background = Brushes.White;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtTaiKhoanCu.Text = strUserAcc;
            cbQuyen.ItemsSource = quyen.load().Tables[0].DefaultView;
            cbQuyen.SelectedValuePath = "KHQuyền";
            cbQuyen.DisplayMemberPath = "Loại Quyền";
            // Selects the permission the account already has, from column KHQuyền of the first row
            // getPower returns, so saving without touching the combo keeps that permission.
            cbQuyen.SelectedValue = quantri.getPower(strUserAcc).Tables[0].Rows[0]["KHQuyền"].ToString();
        }
    }
}
