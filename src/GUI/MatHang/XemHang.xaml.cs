/*
 * Shows a grid of goods from xemhang.load() and filters it in memory by name, category, maker and
 * a price range. Each search reloads the full table, validates both price boxes with
 * CheckCondition, then passes the table through Utility search helpers in turn, each taking the
 * previous result, so every filled box applies together. Refresh reruns the load handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Data;
using QLLinhKien.BLL;
using System.Text.RegularExpressions;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for XemHang.xaml
    /// </summary>
    public partial class XemHang : UserControl
    {
        MATHANG_BLL mathang = new MATHANG_BLL();
        XEMHANG_BLL xemhang = new XEMHANG_BLL();
        Utility util = new Utility();
        public XemHang()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns true when a price box fails, not when it passes. Only the first bad box is
        /// reported, highlighted yellow and focused, and empty boxes count as valid.
        /// </summary>
        private bool CheckCondition()
        {
            bool flag = false;
            // Accepts digits with at most one fractional part: "1500" and "12.5" match, while
            // "1,500", "-3" and ".5" do not. The match runs on untrimmed text, so " 100" is
            // rejected even though the search later trims it.
            string pattern = @"^((\d+)\.)?(\d+)$";
            Regex rg2 = new Regex(pattern);
            if (!rg2.IsMatch(txtGiaThapNhat.Text) && txtGiaThapNhat.Text.Trim() != "")
            {
                flag = true;
                MessageBox.Show("Giá bán ra thấp nhất phải là số", "Thông Báo");
                txtGiaThapNhat.Background = Brushes.Yellow;
                txtGiaThapNhat.Focus();
                return flag;
            }
            else if (!rg2.IsMatch(txtGiaCaoNhat.Text) && txtGiaCaoNhat.Text.Trim() != "")
            {
                flag = true;
                MessageBox.Show("Giá bán ra cao nhất phải là số", "Thông Báo");
                txtGiaCaoNhat.Background = Brushes.Yellow;
                txtGiaCaoNhat.Focus();
                return flag;
            }
            return flag;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.dtgMatHang.ItemsSource = xemhang.load().Tables[0].DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.UserControl_Loaded(sender, e);
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = new DataTable();
            // Every search starts from a fresh load, so results of an earlier search never carry
            // over.
            dt = xemhang.load().Tables[0];
            if (this.CheckCondition())
            {
                return;
            }
            else
            {
                // Text filters receive the raw box text; Trim is used only to test for emptiness.
                if (this.txtTenMatHang.Text.Trim() != "")
                {
                    dt = util.SearchInDataTable(dt, this.txtTenMatHang.Text, "Tên Mặt Hàng");
                }
                if (this.txtLoaiHang.Text.Trim() != "")
                {
                    dt = util.SearchInDataTable(dt, this.txtLoaiHang.Text, "Tên Loại");
                }
                if (this.txtNhaSanXuat.Text.Trim() != "")
                {
                    dt = util.SearchInDataTable(dt, this.txtNhaSanXuat.Text, "Tên Nhà Sản Xuất");
                }       
                if (this.txtGiaThapNhat.Text.Trim() != "")
                {
                    dt = util.SearchPaidMin(dt, this.txtGiaThapNhat.Text.Trim(), "Giá Bán");
                }
                if (this.txtGiaCaoNhat.Text.Trim() != "")
                {
                    dt = util.SearchPaidMax(dt, this.txtGiaCaoNhat.Text.Trim(), "Giá Bán");
                }
                // With every box empty, the grid shows the whole reloaded table.
                dtgMatHang.ItemsSource = dt.DefaultView;
            }
        }
    }
}
