using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace QLLinhKien.GUI.ThongKe
{
    /// <summary>
    /// Interaction logic for BaoCaoHangBanChay.xaml
    /// </summary>
    public partial class BaoCaoHangBanChay : UserControl
    {
        /// <summary>
        /// tạo đối tượng BLL
        /// </summary>
        BLL.Report_BLL rep = new BLL.Report_BLL();
        /// <summary>
        /// Hàm tạo báo cáo hàng bán chạy
        /// </summary>
        public BaoCaoHangBanChay()
        {
            InitializeComponent();
            // Months and years are listed independently. Any month can be combined with any year,
            // even one with no sales.
            string sql = "select distinct Thang from View_HangBanChay";
            DataSet duLieu = new DataSet();
            duLieu = rep.loadfull(sql);
            cbxThang.ItemsSource = duLieu.Tables[0].DefaultView;
            cbxThang.DisplayMemberPath = "Thang";
            cbxThang.SelectedValuePath = "Thang";
            // Index 0 selects the first value returned. If the view has no rows, nothing is
            // selected.
            cbxThang.SelectedIndex = 0;

            sql = "select distinct Nam from View_HangBanChay";
            duLieu = rep.loadfull(sql);
            cbxNam.ItemsSource = duLieu.Tables[0].DefaultView;
            cbxNam.DisplayMemberPath = "Nam";
            cbxNam.SelectedValuePath = "Nam";
            cbxNam.SelectedIndex = 0;
        }

        /// <summary>
        /// Xem báo cáo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            string nam, thang, sql;
            nam = cbxNam.Text;
            thang = cbxThang.Text;
            // The filter uses the combo boxes' displayed text. Quotes are doubled so the text can
            // sit inside the literal.
            sql = "select Thang, Nam, MaMH, TenMH, TenLoai, TenNSX, SoLuongBan from View_HangBanChay where Thang = '" + (thang ?? "").Replace("'", "''") + "' and Nam = '" + (nam ?? "").Replace("'", "''") + "'";
            DataSet ds = new DataSet();
            // The table name "HangBanChay" is the name the report's data source is expected under.
            ds = rep.load(sql, "HangBanChay");
            ReportDocument baocao = new ReportDocument();
            // The path is relative to the working directory, so the report is found only when the
            // app starts two folders below the project.
            baocao.Load(@"..\..\CrystalReport\BaoCaoHangBanChay.rpt");
            baocao.SetDataSource(ds);
            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            crystalReportsViewer1.ViewerCore.ReportSource = baocao;
            // Opens the group tree panel each time a report is shown.
            crystalReportsViewer1.ToggleSidePanel =
            SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.GroupTree;
        }

        /// <summary>
        /// In báo cáo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
