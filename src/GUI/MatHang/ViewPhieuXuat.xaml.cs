/*
 * Code-behind for a window that keeps the identifier given to its constructor and closes the
 * window when its close button is clicked.
 */
using QLLinhKien.BLL;
using System.Windows.Controls;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for ViewPhieuXuat.xaml
    /// </summary>
    public partial class ViewPhieuXuat
    {
        private PHIEUXUAT_BLL phieunhap = new PHIEUXUAT_BLL();
        private string strMaPX;

        public ViewPhieuXuat(string strMaPX)
        {
            // The identifier is stored before InitializeComponent, so it is already set while the
            // XAML controls are being built.
            this.strMaPX = strMaPX;
            InitializeComponent();
        }

        private void btnDong_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
