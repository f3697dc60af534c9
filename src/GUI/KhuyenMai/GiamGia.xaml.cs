using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.KhuyenMai
{
    /// <summary>
    /// Interaction logic for GiamGia.xaml
    /// </summary>
    public partial class GiamGia : Window
    {
        public GiamGia()
        {
            InitializeComponent();
        }

        public delegate void GetData(string value);
        public GetData MyGetData;

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnNhap_Click(object sender, RoutedEventArgs e)
        {
            // The box takes a percentage and the callback receives a fraction. For example, 15
            // becomes 0.15. Text that is not a number shows a message and the dialog stays open.
            float value;
            if (!float.TryParse(txtGiamGia.Text, out value))
            {
                MessageBox.Show("Giảm giá phải là số", "Thông Báo");
                txtGiamGia.Focus();
                return;
            }
            value = value / 100;
            // The value is handed over before the window closes. With no callback attached, only
            // DialogResult is set.
            if (MyGetData != null)
            {
                MyGetData(value.ToString());
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
