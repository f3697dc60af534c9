/*
 * Hosts the sign-in control and, once the account and password check passes, the Load control that
 * shows the pages. The account, employee code and name go into Variable's static fields for the
 * rest of the program. Menu clicks send GoToPage commands to Load, and the menu also offers a
 * password change and a database backup or restore from a .bak file. load stays null until
 * sign-in, so page commands have a target only afterwards.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QLLinhKien.BLL;
using QLLinhKien.GUI;
using QLLinhKien.GUI.QuanTri;

namespace QLLinhKien
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: đăng nhập, rồi menu và Load.
    /// </summary>
    public partial class MainWindow : Window
    {
        private QUANTRI_BLL quantri = new QUANTRI_BLL();
        private Utility util = new Utility();
        private Backup_Restore backupRestore = new Backup_Restore();
        /// <summary>
        /// Null until sign-in succeeds.
        /// </summary>
        private Load load;

        public MainWindow()
        {
            InitializeComponent();
            // Both handlers are attached once, in the constructor, and the login control raises
            // them.
            ucLogin.OnLogin += ucLogin_OnLogin;
            ucLogin.OnCancel += ucLogin_OnCancel;
        }

        private void ucLogin_OnLogin(object sender, RoutedEventArgs e)
        {
            DataTable tk = quantri.loadTK(ucLogin.txtUsername.Text).Tables[0];
            // An unknown account and a wrong password give the same message. Trim strips any
            // trailing spaces from the stored value before it is compared with the 32-character
            // Encrypt output.
            if (tk.Rows.Count == 0 || tk.Rows[0]["MatKhau"].ToString().Trim() != util.Encrypt(ucLogin.txtPassword.Password))
            {
                MessageBox.Show("Sai tên đăng nhập hoặc mật khẩu", "Thông Báo");
                return;
            }
            // Other windows read these static fields later; for example, the menu hands
            // strUserAccount to SuaMatKhau.
            Variable.strUserAccount = tk.Rows[0]["TaiKhoan"].ToString().Trim();
            Variable.strMaNV = tk.Rows[0]["MaNV"].ToString().Trim();
            Variable.strTenNV = tk.Rows[0]["TenNV"].ToString();
            // Load is made after sign-in, so its Loaded handler shows the signed-in account.
            load = new Load();
            dpChinh.Children.Add(load);
            // Hiding the login control and showing dpChinh switches the window to the main view.
            ucLogin.Visibility = Visibility.Collapsed;
            dpChinh.Visibility = Visibility.Visible;
        }

        private void ucLogin_OnCancel(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Mở trang trong Tag của mục menu bằng lệnh GoToPage mà Load xử lý.
        /// </summary>
        private void mnuTrang_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the item actually clicked, so one handler on a parent menu serves
            // all its sub-items. Items without a Tag do nothing.
            MenuItem item = e.OriginalSource as MenuItem;
            if (item != null && item.Tag != null)
                NavigationCommands.GoToPage.Execute(item.Tag, load);
        }

        private void mnuDoiMatKhau_Click(object sender, RoutedEventArgs e)
        {
            new SuaMatKhau(Variable.strUserAccount).ShowDialog();
        }

        private void mnuSaoLuu_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlgSave = new Microsoft.Win32.SaveFileDialog();
            dlgSave.Filter = "Backup (.bak)|*.bak";
            // Cancelling the dialog returns before any backup is attempted.
            if (dlgSave.ShowDialog() != true)
                return;
            // Any exception from the backup is shown with its message instead of ending the
            // program.
            try
            {
                backupRestore.backup(dlgSave.FileName);
                MessageBox.Show("Sao lưu dữ liệu thành công", "Thông Báo");
            }
            catch (Exception x)
            {
                MessageBox.Show("Lỗi :" + x.Message, "Thông Báo");
            }
        }

        private void mnuPhucHoi_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlgOpen = new Microsoft.Win32.OpenFileDialog();
            dlgOpen.Filter = "Backup (.bak)|*.bak";
            if (dlgOpen.ShowDialog() != true)
                return;
            try
            {
                backupRestore.restore(dlgOpen.FileName);
                MessageBox.Show("Phục hồi dữ liệu thành công", "Thông Báo");
            }
            catch (Exception x)
            {
                MessageBox.Show("Lỗi :" + x.Message, "Thông Báo");
            }
        }
    }
}
