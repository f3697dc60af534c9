/*
 * Shows one import slip in a dialog window. The constructor stores the slip code before the XAML
 * is built, and the close button ends the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for ViewPhieuNhap.xaml
    /// </summary>
    public partial class ViewPhieuNhap : Window
    {
        string strMaPN;
        PHIEUNHAP_BLL phieunhap = new PHIEUNHAP_BLL();

        public ViewPhieuNhap(string strMaPN)
        {
            this.strMaPN = strMaPN;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnDong_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
