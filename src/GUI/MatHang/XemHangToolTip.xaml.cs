/*
 * A user control with no code-behind logic; its constructor only builds the content defined in
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.SqlClient;
using System.Data.OleDb;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for XemHangToolTip.xaml
    /// </summary>
    public partial class XemHangToolTip : UserControl
    {
        public XemHangToolTip()
        {
            InitializeComponent();
        }
    }
}
