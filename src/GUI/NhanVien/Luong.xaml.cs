using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Data.OleDb;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for Luong.xaml
    /// </summary>
    public partial class Luong : UserControl
    {
        /// <summary>
        /// Each Luong control creates its own NHANVIEN_BLL, CHUCVU_BLL and Utility instances when
        /// constructed.
        /// </summary>
        NHANVIEN_BLL nhanvien = new NHANVIEN_BLL();
        CHUCVU_BLL chucvu = new CHUCVU_BLL();
        Utility util = new Utility();
        public Luong()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load 
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Tìm kiếm
        /// </summary>
        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Refresh
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
