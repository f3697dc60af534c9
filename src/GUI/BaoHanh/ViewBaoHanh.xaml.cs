using System.Windows;

namespace QLLinhKien.GUI.BaoHanh
{
    /// <summary>
    /// Interaction logic for ViewBaoHanh.xaml
    /// </summary>
    public partial class ViewBaoHanh : Window
    {
        /// <summary>
        /// BaoHanh fills the labels and the grid before showing the window.
        /// </summary>
        public ViewBaoHanh()
        {
            InitializeComponent();
        }

        private void btnDong_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
