/*
 * Lists NUOCSX rows and opens NuocSanXuatInput, either for a new entry (false and an empty code)
 * or to edit the selected row (true and its column 0 code). The grid itself is handed to the
 * window along with the mode.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhaSX
{
    /// <summary>
    /// Interaction logic for NuocSanXuat.xaml
    /// </summary>
    public partial class NuocSanXuat : UserControl
    {
        private NUOCSX_BLL nuocsx = new NUOCSX_BLL();

        public NuocSanXuat()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dtgNuocSX.ItemsSource = nuocsx.load().Tables[0].DefaultView;
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            NuocSanXuatInput window = new NuocSanXuatInput(dtgNuocSX, false, "");
            window.ShowDialog();
        }

        private void btnSua_Click(object sender, RoutedEventArgs e)
        {
            // No selection, or a non-data row, gives null and a message instead of opening the
            // editor.
            DataRowView selected = dtgNuocSX.SelectedItem as DataRowView;
            if (selected == null)
            {
                MessageBox.Show("Hãy chọn nước sản xuất cần sửa", "Thông Báo");
                return;
            }
            NuocSanXuatInput window = new NuocSanXuatInput(dtgNuocSX, true, selected.Row[0].ToString());
            window.ShowDialog();
        }
    }
}
