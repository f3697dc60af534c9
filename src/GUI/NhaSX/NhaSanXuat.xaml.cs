/*
 * Lists makers from NHASANXUAT_BLL and opens NhapHangInput for the selected one, passing its code
 * from column 0. When no row is selected, only a message appears.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhaSX
{
    /// <summary>
    /// Interaction logic for NhaSanXuat.xaml
    /// </summary>
    public partial class NhaSanXuat : UserControl
    {
        private NHASANXUAT_BLL nhasanxuat = new NHASANXUAT_BLL();

        public NhaSanXuat()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dtgNhaSanXuat.ItemsSource = nhasanxuat.load().Tables[0].DefaultView;
        }

        private void btnNhapHang_Click(object sender, RoutedEventArgs e)
        {
            // The cast gives null when nothing is selected or the selected item is not a data row.
            DataRowView selected = dtgNhaSanXuat.SelectedItem as DataRowView;
            if (selected == null)
            {
                MessageBox.Show("Hãy chọn nhà sản xuất cần nhập hàng", "Thông Báo");
                return;
            }
            // Receives goods from the selected maker; the window can print HoaDonNhap.
            NhapHangInput window = new NhapHangInput(selected.Row[0].ToString());
            window.ShowDialog();
        }
    }
}
