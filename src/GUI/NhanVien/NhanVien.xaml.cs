/*
 * Lists employees with their position. It opens NhanVienInput to add or edit an employee, or
 * CapTaiKhoan to give the selected employee an account. For editing, the handler fills the new
 * window's fields from the selected row by column index before ShowDialog, so the form opens
 * pre-filled. Adding passes false and an empty code.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for NhanVien.xaml
    /// </summary>
    public partial class NhanVien : UserControl
    {
        private NHANVIEN_BLL nhanvien = new NHANVIEN_BLL();

        public NhanVien()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Column 0 is the employee code and column 5 the position code.
            dtgNhanVien.ItemsSource = nhanvien.load().Tables[0].DefaultView;
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            NhanVienInput newWindow = new NhanVienInput(dtgNhanVien, false, "");
            newWindow.ShowDialog();
        }

        private void btnSua_Click(object sender, RoutedEventArgs e)
        {
            DataRowView selected = dtgNhanVien.SelectedItem as DataRowView;
            if (selected == null)
            {
                MessageBox.Show("Hãy chọn nhân viên cần sửa thông tin", "Thông Báo");
                return;
            }
            NhanVienInput newWindow = new NhanVienInput(dtgNhanVien, true, selected.Row[0].ToString());
            // The indices follow NHANVIEN_BLL.load: 1 is the name, 2 CMND, 3 the address and 4 the
            // phone.
            newWindow.txtTenNhanVien.Text = selected.Row[1].ToString();
            newWindow.txtCMND.Text = selected.Row[2].ToString();
            newWindow.txtDiaChi.Text = selected.Row[3].ToString();
            newWindow.txtDienThoai.Text = selected.Row[4].ToString();
            // Set by value, so the combo picks the item whose value equals the position code. A
            // code it doesn't hold leaves nothing selected.
            newWindow.cbChucVu.SelectedValue = selected.Row[5].ToString();
            newWindow.ShowDialog();
        }

        private void btnCapTaiKhoan_Click(object sender, RoutedEventArgs e)
        {
            DataRowView selected = dtgNhanVien.SelectedItem as DataRowView;
            if (selected == null)
            {
                MessageBox.Show("Hãy chọn nhân viên cần cấp tài khoản", "Thông Báo");
                return;
            }
            // CapTaiKhoan receives both the employee code (column 0) and the position code (column
            // 5).
            CapTaiKhoan window = new CapTaiKhoan(selected.Row[0].ToString(), selected.Row[5].ToString());
            window.ShowDialog();
        }
    }
}
