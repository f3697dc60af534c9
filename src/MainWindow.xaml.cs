using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QLLinhKien.BLL;
using QLLinhKien.GUI;

namespace QLLinhKien
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml: đăng nhập, rồi menu và Load.
    /// </summary>
    public partial class MainWindow : Window
    {
        private QUANTRI_BLL quantri = new QUANTRI_BLL();
        private Utility util = new Utility();
        private Load load;

        public MainWindow()
        {
            InitializeComponent();
            ucLogin.OnLogin += ucLogin_OnLogin;
            ucLogin.OnCancel += ucLogin_OnCancel;
        }

        private void ucLogin_OnLogin(object sender, RoutedEventArgs e)
        {
            DataTable tk = quantri.loadTK(ucLogin.txtUsername.Text).Tables[0];
            if (tk.Rows.Count == 0 || tk.Rows[0]["MatKhau"].ToString().Trim() != util.Encrypt(ucLogin.txtPassword.Password))
            {
                MessageBox.Show("Sai tên đăng nhập hoặc mật khẩu", "Thông Báo");
                return;
            }
            Variable.strUserAccount = tk.Rows[0]["TaiKhoan"].ToString().Trim();
            Variable.strMaNV = tk.Rows[0]["MaNV"].ToString().Trim();
            Variable.strTenNV = tk.Rows[0]["TenNV"].ToString();
            // Load is made after sign-in, so its Loaded handler shows the signed-in account.
            load = new Load();
            dpChinh.Children.Add(load);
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
            MenuItem item = e.OriginalSource as MenuItem;
            if (item != null && item.Tag != null)
                NavigationCommands.GoToPage.Execute(item.Tag, load);
        }
    }
}
