/*
 * WPF user control that shows the first table from MATHANG_BLL.load in a DataGrid, with add, edit,
 * delete, search and refresh actions. Add and edit open a MatHangInput dialog that receives the
 * grid, an edit flag and the selected key. For edit, the selected row's columns are copied into
 * the dialog's fields before it is shown. Delete, search and refresh reload from MATHANG_BLL and
 * rebind the grid's ItemsSource.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using QLLinhKien.BLL;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for MatHang.xaml
    /// </summary>
    public partial class MatHang : UserControl
    {
        MATHANG_BLL mathang = new MATHANG_BLL();
        Utility util = new Utility();

        public MatHang()
        {
            InitializeComponent();
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            // false with an empty key is the add case; the edit call below passes true and the
            // row's key.
            MatHangInput f = new MatHangInput(dtgMatHang, false, "");
            f.ShowDialog();
        }

        private void btnSua_Click(object sender, RoutedEventArgs e)
        {
            if (dtgMatHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn mặt hàng cần chỉnh sửa thông tin", "Thông báo");
            }
            else
            {
                string mamh = "";
                DataRowView selectRow = dtgMatHang.SelectedItem as DataRowView;
                if (selectRow != null)
                {
                    // Column 0 holds the key. If the selected item is not a DataRowView, mamh
                    // stays empty and the dialog opens with blank fields.
                    mamh = selectRow.Row[0].ToString();
                }

                MatHangInput f = new MatHangInput(dtgMatHang, true, mamh);
                if (selectRow != null)
                {
                    // Columns 1 to 7 are read by position, so they must follow the column order of
                    // the loaded table.
                    f.txtTenMatHang.Text = selectRow.Row[1].ToString();
                    f.cbLoaiHang.Text = selectRow.Row[2].ToString();
                    f.cbNhaSX.Text = selectRow.Row[3].ToString();
                    f.txtGiaMua.Text = selectRow.Row[4].ToString();
                    f.txtGiaBan.Text = selectRow.Row[5].ToString();
                    f.txtThue.Text = selectRow.Row[6].ToString();
                    f.txtThoiGianBH.Text = selectRow.Row[7].ToString();
                }
                

                f.ShowDialog();
            }
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            // Collects column 0 of each selected DataRowView and skips other items. With no
            // selection nothing is deleted and the grid is only reloaded.
            List<string> lstmathang = new List<string>();
            for (int i = 0; i < dtgMatHang.SelectedItems.Count; i++)
            {
                DataRowView selectRow = dtgMatHang.SelectedItems[i] as DataRowView;

                if (selectRow != null)
                {
                    lstmathang.Add(selectRow.Row[0].ToString());
                }
            }

            foreach (string madt in lstmathang)
            {
                mathang.deleteMH(madt);
            }

            dtgMatHang.ItemsSource = mathang.load().Tables[0].DefaultView;
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            // Each search starts from a fresh load and applies the filters in turn, so filling
            // both boxes keeps only rows that match both. An empty box skips its filter.
            DataTable tmp = mathang.load().Tables[0];
            if(txtMaMH.Text != "")
            {
                // The column captions passed here must match the loaded table's column names
                // exactly.
                tmp = util.SearchInDataTable(tmp, txtMaMH.Text, "Mã Mặt Hàng");
            }
            if (txtTenMH.Text != "")
            {
                tmp = util.SearchInDataTable(tmp, txtTenMH.Text, "Tên Mặt Hàng");
            }
            dtgMatHang.ItemsSource = tmp.DefaultView;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dtgMatHang.ItemsSource = mathang.load().Tables[0].DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtMaMH.Text = "";
            txtTenMH.Text = "";
            // Clearing both boxes first and then reusing the Loaded handler shows the full,
            // unfiltered list again.
            UserControl_Loaded(sender, e);
        }
    }
}
