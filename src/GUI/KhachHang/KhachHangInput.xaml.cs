/*
 * Collects a customer's name, ID number, address and phone in a window that both adds and edits
 * customers. The caller passes in the grid to refresh, the edit flag and the code of the customer
 * being edited. On save, CheckCondition checks the fields in a fixed order and stops at the first
 * failure, turning that box yellow. Each TextChanged handler turns its box white again as soon as
 * the user types. Valid input goes to KHACHHANG_BLL as an update or an insert, then the caller's
 * grid is reloaded and the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data.SqlClient;
using QLLinhKien.DAL;
using QLLinhKien.BLL;
using System.Text.RegularExpressions;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for KhachHangInput.xaml
    /// </summary>
    public partial class KhachHangInput : Window
    {
        public static KhachHangInput Instance;
        private KHACHHANG_BLL khbll = new KHACHHANG_BLL();
        private Utility util = new Utility();
        private KhachHang kh = new KhachHang();
        private DataGrid dgKhachHang;
        private bool updateClick = false;
        private string strCode;

        /// <summary>
        /// Hàm kiểm tra dữ liệu
        /// </summary>
        private bool CheckCondition()
        {
            // The method returns true when input is rejected, not when it is valid, so callers
            // abort on true. Only the first failing field is reported: for example, an empty name
            // together with a bad ID shows only the name message.
            bool result = false;
            // The ID must be exactly nine digits and is matched on the untrimmed text, so
            // "123456789" passes while " 123456789" or "12345678" fails.
            string patternNum = @"^\d{9}$"; //kiểm tra số nguyên
            // The phone check rejects any letter and the listed symbols such as @, #, $ or %.
            // Digits, spaces, '+', '-' and parentheses pass, so "090-123 4567" is accepted.
            string patternPhone = @"^[^a-zA-Z_@#$%^&?/\{}]+$";
            Regex regexNum = new Regex(patternNum);
            Regex regexPhone = new Regex(patternPhone);
            // The blank checks trim first, so a box holding only spaces counts as empty.
            if (this.txtHoTen.Text.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập họ tên khách hàng", "Thông Báo");
                this.txtHoTen.Background = Brushes.Yellow;
                this.txtHoTen.Focus();
                return result;
            }
            else if (this.txtCMND.Text.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập CMND của khách hàng", "Thông Báo");
                this.txtCMND.Background = Brushes.Yellow;
                this.txtCMND.Focus();
                return result;
            }
            else if (!regexNum.IsMatch(txtCMND.Text))
            {
                result = true;
                MessageBox.Show("CMND phải gồm 9 chữ số", "Thông Báo");
                this.txtCMND.Background = Brushes.Yellow;
                this.txtCMND.Focus();
                return result;
            }
            else if (this.txtDiaChi.Text.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập địa chỉ khách hàng", "Thông Báo");
                this.txtDiaChi.Background = Brushes.Yellow;
                this.txtDiaChi.Focus();
                return result;
            }
            else if (this.txtDienThoai.Text.Trim() == "")
            {
                result = true;
                MessageBox.Show("Chưa nhập số điện thoại khách hàng", "Thông Báo");
                this.txtDienThoai.Background = Brushes.Yellow;
                this.txtDienThoai.Focus();
                return result;
            }
            else if(!regexPhone.IsMatch(this.txtDienThoai.Text))
            {
                result = true;
                MessageBox.Show("Số điện thoại không hợp lệ", "Thông Báo");
                this.txtDienThoai.Background = Brushes.Yellow;
                this.txtDienThoai.Focus();
                return result;
            }
            return result;
        }

        //##CONSTRUCTOR
        public KhachHangInput(DataGrid dgKhachHang, bool updateClick, string strCode)
        {
            // btnLuu_Click uses all three arguments: the grid to refresh, whether to update rather
            // than insert, and the customer code used for an update.
            this.dgKhachHang = dgKhachHang;
            this.updateClick = updateClick;
            this.strCode = strCode;
            InitializeComponent();
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Lưu
        /// </summary>
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            string ma;
            string diachi;
            if (CheckCondition() == true)
            {
                return;
            }
            else
            {
                // In edit mode the existing strCode identifies the record and no new code is
                // generated. This path shows no success message.
                if (updateClick == true)
                {
                    khbll.updateKH(strCode,
                       strCode,
                       txtHoTen.Text,
                       txtCMND.Text,
                       txtDienThoai.Text,
                       txtDiaChi.Text
                       );
                }
                else
                {
                    // A new code is taken from Utility.GenerateCode for the MAKH column of
                    // KHACHHANG. It is requested only after validation has passed.
                    ma = util.GenerateCode("KHACHHANG", "MAKH");
                    diachi = this.txtDiaChi.Text;
                    khbll.insertKH(ma,
                        txtHoTen.Text,
                        txtCMND.Text,
                        diachi,
                        txtDienThoai.Text
                        );
                    MessageBox.Show("Dữ liệu thêm thành công", "Thành công");
                }
                // The caller's grid is rebound to the full customer list so the new or changed row
                // shows. This relies on load returning at least one table.
                dgKhachHang.ItemsSource = khbll.load().Tables[0].DefaultView;
                Close();
            }
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Hủy
        /// </summary>
        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhập ô HoTen
        /// </summary>
        private void txtHoTen_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clears the yellow highlight that CheckCondition sets as soon as this box is edited;
            // the other three TextChanged handlers do the same for their own boxes.
            this.txtHoTen.Background = Brushes.White;
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhập ô CMND
        /// </summary>
        private void txtCMND_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.txtCMND.Background = Brushes.White;
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhập ô DiaChi
        /// </summary>
        private void txtDiaChi_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.txtDiaChi.Background = Brushes.White;
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhập ô DienThoai
        /// </summary>
        private void txtDienThoai_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.txtDienThoai.Background = Brushes.White;
        }
    }
}
