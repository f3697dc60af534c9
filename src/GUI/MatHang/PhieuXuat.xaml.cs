/*
 * Lists export slips in a grid, filters them by employee name and date, and opens either a detail
 * dialog or a report window. Each handler reloads the full list through the BLL object instead of
 * reusing the grid's rows, so refresh and search always start from fresh data and never stack on
 * earlier filters. The detail dialog is filled from two queries, both keyed by the code in the
 * selected row's first column.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using QLLinhKien.BLL;
using QLLinhKien.GUI.ThongKe;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for PhieuXuat.xaml
    /// </summary>
    public partial class PhieuXuat : UserControl
    {
        PHIEUXUAT_BLL phieuxuat = new PHIEUXUAT_BLL();
        Utility util = new Utility();

        public PhieuXuat()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The first table of the returned DataSet is bound through its DefaultView, so the
            // grid shows the columns under the names the query gives them.
            dtgPhieuXuat.ItemsSource = phieuxuat.load().Tables[0].DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtTenNV.Text = "";
            // Both search criteria are cleared before the unfiltered list is bound again.
            dtpNgayLapPhieu.SelectedDate = default(DateTime?);
            dtgPhieuXuat.ItemsSource = phieuxuat.load().Tables[0].DefaultView;
        }

        private void btnXemPhieu_Click(object sender, RoutedEventArgs e)
        {
            if (dtgPhieuXuat.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn phiếu nhập", "Thông báo");
                return;
            }

            string strMaPX = "";
            DataRowView cur;

            // SelectedItem is the first selected row; if it is not a DataRowView, the code stays
            // empty.
            cur = dtgPhieuXuat.SelectedItem as DataRowView;
            if (cur != null)
            {
                strMaPX = cur.Row[0].ToString();
            }

            ViewPhieuXuat viewphieu = new ViewPhieuXuat(strMaPX);
            DataTable data = new DataTable();

            // The header labels read only the first row of this query, while the item grid is
            // filled by the separate loadHangXuat query.
            data = phieuxuat.loadPX(strMaPX).Tables[0];
            viewphieu.lblMaPX.Content = data.Rows[0]["Mã Phiếu"].ToString();
            viewphieu.lblTenNV.Content = data.Rows[0]["Nhân Viên"].ToString();
            viewphieu.lblTenKH.Content = data.Rows[0]["Tên Khách Hàng"].ToString();
            viewphieu.lblNgayLap.Content = DateTime.Parse(data.Rows[0]["Ngày Xuất"].ToString()).ToShortDateString();
            viewphieu.dtgHangXuat.ItemsSource = phieuxuat.loadHangXuat(strMaPX).Tables[0].DefaultView;
            viewphieu.ShowDialog();
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = new DataTable();
            dt = phieuxuat.load().Tables[0];

            // Filters run in sequence on the previous result, so a name and a date together keep
            // only rows matching both; an empty name or no date skips that filter.
            if (txtTenNV.Text != "") dt = util.SearchInDataTable(dt, txtTenNV.Text, "Nhân Viên");
            if (dtpNgayLapPhieu.SelectedDate.HasValue) dt = util.SearchInDataTable(dt, dtpNgayLapPhieu.SelectedDate.ToString(), "Ngày Xuất");
            dtgPhieuXuat.ItemsSource = dt.DefaultView;
        }

        private void btnHoaDon_Click(object sender, RoutedEventArgs e)
        {
            ReportPhieuXuat frm = new ReportPhieuXuat();
            new Window { Title = "Phiếu Xuất", Content = frm, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen }.ShowDialog();
        }
    }
}
