using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for SuaChuaInfo.xaml
    /// </summary>
    public partial class SuaChuaInfo : Window
    {
        /// <summary>
        /// Holds only the designer layout; there is no code behind it.
        /// </summary>
        public SuaChuaInfo()
        {
            InitializeComponent();
        }
    }
}
