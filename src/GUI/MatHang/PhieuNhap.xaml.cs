/*
 * Lists rows from phieunhap.load() in dtgPhieuNhap, filters them in memory and opens a
 * ViewPhieuNhap dialog for the selected one. Viewing loads the header row with loadPN and the
 * lines with loadHangNhap, both by the first column of the selected row, and fills the dialog's
 * labels and grid before showing it modally.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for PhieuNhap.xaml
    /// </summary>
    public partial class PhieuNhap : UserControl
    {
        BLL.MATHANG_BLL mathang = new BLL.MATHANG_BLL();
        BLL.PHIEUNHAP_BLL phieunhap = new BLL.PHIEUNHAP_BLL();
        BLL.Utility util = new BLL.Utility();

        public PhieuNhap()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dtgPhieuNhap.ItemsSource = phieunhap.load().Tables[0].DefaultView;
        }

        private void btnXemPhieu_Click(object sender, RoutedEventArgs e)
        {
            if (dtgPhieuNhap.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn phiếu nhập", "Thông báo");
            }
            else
            {
                string maPhieuNhap = "";
                var maRow = dtgPhieuNhap.SelectedItem as DataRowView;
                if (maRow != null)
                {
                    maPhieuNhap = maRow.Row[0].ToString();
                }
                ViewPhieuNhap viewPN = new ViewPhieuNhap(maPhieuNhap);
                DataTable myTable = new DataTable();
                myTable = phieunhap.loadPN(maPhieuNhap).Tables[0];
                // Reads only the first row, so loadPN must return at least one row for the code,
                // and these column names must match its aliases.
                viewPN.lblMaPhieuNhap.Content = myTable.Rows[0]["Mã Phiếu"].ToString();
                viewPN.lblTenNV.Content = myTable.Rows[0]["Tên Nhân Viên"].ToString();
                viewPN.lblTenNSX.Content = myTable.Rows[0]["Nhà Sản Xuất"].ToString();
                // The value is round-tripped through its string form and shown as a short date in
                // the current culture.
                viewPN.lblNgayLapPhieu.Content = DateTime.Parse(myTable.Rows[0]["Ngày Lập Phiếu"].ToString()).ToShortDateString();
                viewPN.dtgHangNhap.ItemsSource = phieunhap.loadHangNhap(maPhieuNhap).Tables[0].DefaultView;
                viewPN.ShowDialog();
            }
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            DataTable myTable = new DataTable();
            myTable = phieunhap.load().Tables[0];
            if (txtTenNV.Text != "")
                myTable = util.SearchInDataTable(myTable, txtTenNV.Text, "Tên Nhân Viên");
            // The filter text is the nullable DateTime's ToString output, which includes the time
            // of day.
            if (dtpNgayLapPhieu.SelectedDate.HasValue)
                myTable = util.SearchInDataTable(myTable, dtpNgayLapPhieu.SelectedDate.ToString(), "Ngày Nhập");
            dtgPhieuNhap.ItemsSource = myTable.DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtTenNV.Text = "";
            dtpNgayLapPhieu.SelectedDate = null;
            // Clearing the filters and reloading show the full list again.
            dtgPhieuNhap.ItemsSource = phieunhap.load().Tables[0].DefaultView;
        }
    }
}
