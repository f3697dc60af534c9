/*
 * Dialog window that adds a new position or edits an existing one, then refreshes the caller's
 * grid. The caller supplies the grid, an update flag and the position code. On load the permission
 * combo is filled from QUYEN_BLL.listQuyen. On save, CheckCondition must pass before CHUCVU_BLL
 * writes the row. New rows get their code from Utility.GenerateCode over CHUCVU.MACV, while edits
 * reuse strCode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text.RegularExpressions;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for ChucVuInput.xaml
    /// </summary>
    public partial class ChucVuInput : Window
    {
        private CHUCVU_BLL chucvu = new CHUCVU_BLL();
        private Utility util = new Utility();
        private DataGrid dgChucVu;
        /// <summary>
        /// True when the dialog was opened to edit the position strCode; false when it was opened
        /// to add one.
        /// </summary>
        private bool updateClick;
        private string strCode;
        private QUYEN_BLL quyen = new QUYEN_BLL();

        public ChucVuInput(DataGrid dgChucVu, bool updateClick, string strCode)
        {
            this.dgChucVu = dgChucVu;
            this.updateClick = updateClick;
            this.strCode = strCode;
            InitializeComponent();
        }

        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            // CheckCondition returns true when a field is invalid, so true here means stop and
            // leave the window open for correction.
            if (CheckCondition() == true)
            {
                return;
            }
            else
            {
                if (updateClick == true)
                {
                    // strCode fills both of the first two arguments, so the position keeps its
                    // existing code; unlike the insert path, no success message is shown.
                    chucvu.updateCV(strCode, strCode, txtTenChucVu.Text, txtHeSoLuong.Text, cbxQuyen.SelectedValue.ToString());
                }
                else
                {
                    string strAutoCode = util.GenerateCode("CHUCVU", "MACV");
                    chucvu.insertCV(strAutoCode, txtTenChucVu.Text, txtHeSoLuong.Text, cbxQuyen.SelectedValue.ToString());
                    MessageBox.Show("Dữ liệu thêm thành công", "Thành công");
                }
                // Reloads the whole table into the caller's grid so the change is visible before
                // the dialog closes.
                dgChucVu.ItemsSource = chucvu.load().Tables[0].DefaultView;
                this.Close();
            }
        }

        private bool CheckCondition()
        {
            bool flag = false;
            // Accepts digits with an optional decimal part: 2 and 2.5 pass, while 2,5, .5, 2. and
            // -1 fail; the text is trimmed before matching.
            string pattern = @"^((\d+)\.)?(\d+)$";
            Regex rgex = new Regex(pattern);

            // Checks stop at the first failure, which is highlighted yellow and given focus.
            if (txtTenChucVu.Text.Trim() == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập tên chức vụ", "Thông Báo");
                txtTenChucVu.Background = Brushes.Yellow;
                txtTenChucVu.Focus();
                return flag;
            }
            else if (txtHeSoLuong.Text.Trim() == "")
            {
                flag = true;
                MessageBox.Show("Chưa nhập hệ số lương", "Thông Báo");
                txtHeSoLuong.Background = Brushes.Yellow;
                txtHeSoLuong.Focus();
                return flag;
            }
            else if (!rgex.IsMatch(txtHeSoLuong.Text.Trim()))
            {
                flag = true;
                MessageBox.Show("Hệ số lương phải là số", "Thông Báo");
                txtHeSoLuong.Background = Brushes.Yellow;
                txtHeSoLuong.Focus();
                return flag;
            }

            return flag;
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cbxQuyen.ItemsSource = quyen.listQuyen().Tables[0].DefaultView;
            cbxQuyen.DisplayMemberPath = "Loại Quyền";
            cbxQuyen.SelectedValuePath = "KH Quyền";
            // Preselects the first permission so that SelectedValue already holds a value when
            // Save reads it.
            cbxQuyen.SelectedIndex = 0; 
        }
    }
    
}
