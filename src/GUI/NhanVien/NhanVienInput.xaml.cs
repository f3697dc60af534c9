/*
 * Dialog window that checks employee input, then either updates the employee identified by strCode
 * or inserts a new one with a generated code. Window_Loaded fills the position combo box, which
 * btnLuu_Click reads through SelectedValue. After saving, the caller's grid is bound to a fresh
 * employee list before the window closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QLLinhKien.BLL;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for NhanVienInput.xaml
    /// </summary>
    public partial class NhanVienInput : Window
    {
        private DataGrid dgNhanVien;
        /// <summary>
        /// Set by the caller: true edits strCode's row, false inserts a new one.
        /// </summary>
        private bool updateClick;
        private string strCode;
        private NHANVIEN_BLL nhanvien = new NHANVIEN_BLL();
        private Utility util = new Utility();
        //khởi tạo combobox chức vụ
        private CHUCVU_BLL chucvu = new CHUCVU_BLL();
        public static NhanVienInput Instance;

        //Ràng buộc dữ liệu nhập
        private bool CheckCondition()
        {
            // The meaning is inverted: true means a check failed and saving must stop.
            bool result = false;
            // Exactly nine digits, anchored at both ends.
            string cmndStr = @"^\d{9}$";
            // Accepts any non-empty text without letters or the listed symbols, so digits, spaces,
            // dots, dashes, parentheses and plus signs pass.
            string telephonetStr = @"^[^a-zA-Z_@#$%^&?/\{}]+$";
            Regex regexCMND = new Regex(cmndStr);
            Regex regexTelephone = new Regex(telephonetStr);

            // Checks run in field order and stop at the first failure, which turns that box yellow
            // and focuses it.
            if (txtTenNhanVien.Text == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập vào tên nhân viên", "Thông Báo");
                txtTenNhanVien.Background = Brushes.Yellow;
                txtTenNhanVien.Focus();
                return result;
            }
            else if (txtCMND.Text == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập vào số CMND", "Thông Báo");
                txtCMND.Background = Brushes.Yellow;
                txtCMND.Focus();
                return result;
            }
            else if (!regexCMND.IsMatch(txtCMND.Text))
            {
                result = true;
                MessageBox.Show("Số CMND phải có 9 chữ số", "Thông Báo");
                txtCMND.Background = Brushes.Yellow;
                txtCMND.Focus();
                return result;
            }
            else if (txtDiaChi.Text == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập địa chỉ", "Thông Báo");
                txtDiaChi.Background = Brushes.Yellow;
                txtDiaChi.Focus();
                return result;
            }
            else if (txtDienThoai.Text == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập điện thoại", "Thông Báo");
                txtDienThoai.Background = Brushes.Yellow;
                txtDienThoai.Focus();
                return result;
            }
            else if (!regexTelephone.IsMatch(txtDienThoai.Text))
            {
                result = true;
                MessageBox.Show("Số điện thoại không hợp lệ", "Thông Báo");
                txtDienThoai.Background = Brushes.Yellow;
                txtDienThoai.Focus();
                return result;
            }
            else return result;

        }

        public NhanVienInput(DataGrid dgNhanVien, bool updateClick,string strCode)
        {
            this.dgNhanVien = dgNhanVien;
            this.updateClick = updateClick;
            this.strCode = strCode;
            InitializeComponent();
            
        }
        
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            if (CheckCondition() == true)
                return;
            if (updateClick == true)
            {
                // SelectedValue is the Mã Chức Vụ column set in Window_Loaded. If the position
                // list was empty it is null, and ToString throws.
                nhanvien.updateNV(strCode,strCode,txtTenNhanVien.Text, txtCMND.Text, txtDiaChi.Text, txtDienThoai.Text,cbChucVu.SelectedValue.ToString());        
            }
            else
            {
                // The new code is requested from Utility for the NHANVIEN table's MANV column
                // before the insert.
                string manv = util.GenerateCode("NHANVIEN", "MANV");
                nhanvien.insertNV(manv, txtTenNhanVien.Text, txtCMND.Text, txtDiaChi.Text, txtDienThoai.Text, (cbChucVu.SelectedValue.ToString()));

            }
            // Binds the caller's grid again so the saved row shows without a manual refresh.
            dgNhanVien.ItemsSource = nhanvien.load().Tables[0].DefaultView;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cbChucVu.ItemsSource = chucvu.load().Tables[0].DefaultView;
            cbChucVu.DisplayMemberPath = "Tên Chức Vụ";
            cbChucVu.SelectedValuePath = "Mã Chức Vụ";
            // Preselects the first position so that SelectedValue is set before any save.
            cbChucVu.SelectedIndex = 0;
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
