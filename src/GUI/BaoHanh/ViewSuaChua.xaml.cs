/*
 * A window that only initializes its XAML and closes itself when its close button is clicked; its
 * load handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.BaoHanh
{
    /// <summary>
    /// Interaction logic for ViewSuaChua.xaml
    /// </summary>
    public partial class ViewSuaChua : Window
    {
        public ViewSuaChua()
        {
            InitializeComponent();
        }

        private void btnDong_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
