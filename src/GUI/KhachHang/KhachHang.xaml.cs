/*
 * Shows the table from khbll.load() in dtgKhachHang and acts on the grid's selection. Search
 * reloads that table and narrows it in memory with util.SearchInDataTable for each non-empty text
 * box; delete removes every selected row through khbll.deleteKH and reloads the grid. Edit and the
 * BanHangInput button read the first column of SelectedItem as the key, and edit copies columns
 * one to four into the KhachHangInput dialog before showing it modally.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for KhachHang.xaml
    /// </summary>
    public partial class KhachHang : UserControl
    {
        BLL.KHACHHANG_BLL khbll = new BLL.KHACHHANG_BLL();
        BLL.Utility util = new BLL.Utility();

        /// <summary>
        /// khởi tạo cửa sổ KhachHang
        /// </summary>
        public KhachHang()
        {
            InitializeComponent();
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            // Every search starts from a fresh full load, and the filters apply in turn, so a row
            // must match all non-empty boxes.
            DataTable myTable = khbll.load().Tables[0];
            if (txtMaKH.Text != "")
            {
                myTable = util.SearchInDataTable(myTable, txtMaKH.Text, "Mã Khách Hàng");
            }
            if (txtTenKH.Text != "")
            {
                myTable = util.SearchInDataTable(myTable, txtTenKH.Text, "Tên Khách Hàng");
            }
            if (txtCMND.Text != "")
            {
                myTable = util.SearchInDataTable(myTable, txtCMND.Text, "CMND");
            }
            dtgKhachHang.ItemsSource = myTable.DefaultView;
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            // The grid goes to the dialog together with false and an empty code, the values that
            // differ from the edit path.
            KhachHangInput khachhangInsert = new KhachHangInput(dtgKhachHang, false, "");
            khachhangInsert.ShowDialog();
        }

        private void btnSua_Click(object sender, RoutedEventArgs e)
        {
            if (dtgKhachHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn khách hàng cần sửa thông tin", "Thông Báo");
            }
            else
            {
                string makh = "";
                // SelectedItem is the first selected row, so with several rows selected only that
                // one is edited. A row that is not a DataRowView leaves makh empty.
                var maRow = dtgKhachHang.SelectedItem as DataRowView;
                if (maRow != null)
                {
                    makh = maRow.Row[0].ToString();
                }
                KhachHangInput khachhangUpdate = new KhachHangInput(dtgKhachHang, true, makh);
                if (maRow != null)
                {
                    // Columns are read by position, so the load() result must keep the code first,
                    // then these four fields in this order.
                    khachhangUpdate.txtHoTen.Text = maRow.Row[1].ToString();
                    khachhangUpdate.txtCMND.Text = maRow.Row[2].ToString();
                    khachhangUpdate.txtDiaChi.Text = maRow.Row[3].ToString();
                    khachhangUpdate.txtDienThoai.Text = maRow.Row[4].ToString();
                }
                khachhangUpdate.ShowDialog();
            }
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            if (dtgKhachHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn khách hàng cần xóa thông tin", "Thông Báo");
            }
            else
            {
                List<string> lstMaKH = new List<string>();
                // Codes are collected first and the grid is reloaded only after all deletes, so
                // the selection being read stays unchanged.
                for (int index = 0; index < dtgKhachHang.SelectedItems.Count; index++)
                {
                    var maRow = dtgKhachHang.SelectedItems[index] as DataRowView;
                    if (maRow != null)
                    {
                        lstMaKH.Add(maRow.Row[0].ToString());
                    }
                }
                foreach (string ma in lstMaKH)
                {
                    khbll.deleteKH(ma);
                }
                dtgKhachHang.ItemsSource = khbll.load().Tables[0].DefaultView;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Also run by btnRefresh_Click to reload the full table.
            dtgKhachHang.ItemsSource = khbll.load().Tables[0].DefaultView;
        }

        private void btnPhieuXuat_Click(object sender, RoutedEventArgs e)
        {
            if (dtgKhachHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chọn khách hàng bạn muốn bán hàng", "Thông Báo");
            }
            else
            {
                string maKH = "";
                // As in edit, only the first selected row's code is passed, and it stays empty
                // when the item is not a DataRowView.
                var maRow = dtgKhachHang.SelectedItem as DataRowView;
                if (maRow != null)
                {
                    maKH = maRow.Row[0].ToString();
                }

                BanHangInput banhang = new BanHangInput(maKH);
                banhang.ShowDialog();
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtMaKH.Text = "";
            txtTenKH.Text = "";
            txtCMND.Text = "";
            // Reuses the Loaded handler, passing on this click's sender and arguments.
            this.UserControl_Loaded(sender, e);
        }

        private void btnBaoHanh_Click(object sender, RoutedEventArgs e)
        {
                
        }

        private void btnSuaChua_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
