/*
 * Shows KHUYENMAI rows in a grid. The user can add a row through KhuyenMaiInput or delete several
 * selected rows at once. After deleting, the handler reloads the whole table from KHUYENMAI_BLL.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.KhuyenMai
{
    /// <summary>
    /// Interaction logic for KhuyenMai.xaml
    /// </summary>
    public partial class KhuyenMai : UserControl
    {
        private KHUYENMAI_BLL khuyenmai = new KHUYENMAI_BLL();

        public KhuyenMai()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid binds to the DefaultView, so each item is a DataRowView, which btnXoa_Click
            // relies on.
            dtgKhuyenMai.ItemsSource = khuyenmai.load().Tables[0].DefaultView;
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            KhuyenMaiInput window = new KhuyenMaiInput(dtgKhuyenMai, false, "", "", "");
            window.ShowDialog();
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            if (dtgKhuyenMai.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn khuyến mãi cần xóa", "Thông Báo");
                return;
            }
            // A period is identified by item code, start and end date (columns 0, 2 and 3).
            List<DataRow> rows = new List<DataRow>();
            foreach (object item in dtgKhuyenMai.SelectedItems)
            {
                // Items that aren't a DataRowView, such as an empty placeholder row, come out as
                // null and are skipped.
                DataRowView row = item as DataRowView;
                if (row != null)
                    rows.Add(row.Row);
            }
            foreach (DataRow row in rows)
            {
                khuyenmai.deleteKM(row[0].ToString(), row[2].ToString(), row[3].ToString());
            }
            // The grid is reloaded once after all the deletes so it no longer shows the removed
            // rows.
            dtgKhuyenMai.ItemsSource = khuyenmai.load().Tables[0].DefaultView;
        }
    }
}
