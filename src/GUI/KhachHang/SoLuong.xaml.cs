/*
 * WPF dialog that asks for a quantity, validates it and passes the text back through the MyGetData
 * callback before closing with DialogResult true. CheckCondition returns true when the input is
 * invalid; in that case it shows a message, turns the box yellow and focuses it, and typing resets
 * the box to white. Cancel closes with DialogResult false and never calls the callback.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Text.RegularExpressions;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for SoLuong.xaml
    /// </summary>
    public partial class SoLuong : Window
    {
        /// <summary>
        /// The opener assigns MyGetData before showing the dialog; if it stays null, OK still
        /// closes the dialog but no value is passed on.
        /// </summary>
        public delegate void GetData(string value);
        public GetData MyGetData = null;
        public bool CheckCondition()
        {
            bool check = false;
            // Digits only, so signs, inner spaces and decimals are rejected, and the number must
            // fit in an int.
            string pattern1 = @"^(\d+)$";
            Regex objec1 = new Regex(pattern1);
            if (txtSoLuong.Text.Trim() == "")
            {
                check = true;
                MessageBox.Show("Chưa nhập vào số lượng bán", "Thông Báo");
                txtSoLuong.Background = Brushes.Yellow;
                txtSoLuong.Focus();
                return check;
            }
            else if (!objec1.IsMatch(txtSoLuong.Text.Trim()) || !Int32.TryParse(txtSoLuong.Text.Trim(), out int soluong))
            {
                check = true;
                MessageBox.Show("Số lượng bán phải là số nguyên", "Thông Báo");
                txtSoLuong.Background = Brushes.Yellow;
                txtSoLuong.Focus();
                return check;
            }
            else if (soluong == 0)
            {
                check = true;
                MessageBox.Show("Số lượng bán phải lớn hơn 0", "Thông Báo");
                txtSoLuong.Background = Brushes.Yellow;
                txtSoLuong.Focus();
                return check;
            }
            else
                return check;
        }

        public SoLuong()
        {
            InitializeComponent();
        }

        private void btnNhap_Click(object sender, RoutedEventArgs e)
        {
            if (CheckCondition())
                return;
                
            if (MyGetData != null)
            {
                // The untrimmed Text is passed, so " 5 " reaches the callback with its spaces even
                // though validation trimmed it.
                MyGetData(txtSoLuong.Text);
            }
            this.DialogResult = true;
            this.Close();
        }

        private void btnThoat_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void txtSoLuongNhap_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            this.txtSoLuong.Background = Brushes.White;
        }
    }
}
