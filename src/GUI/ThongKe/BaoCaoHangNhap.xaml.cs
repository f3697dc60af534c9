/*
 * Imported-goods report control. The constructor fills the month and year combos with the distinct
 * Thang and Nam values in View_HangNhap. Each click on Xem queries that view for the chosen month
 * and year and shows the rows through the BaoCaoNhapHang Crystal Reports document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;
using CrystalDecisions.CrystalReports.Engine;
using System.Data;

namespace QLLinhKien.GUI.ThongKe
{
    /// <summary>
    /// Interaction logic for BaoCaoHangNhap.xaml
    /// </summary>
    public partial class BaoCaoHangNhap : UserControl
    {
        Report_BLL rep = new Report_BLL();
        public BaoCaoHangNhap()
        {
            InitializeComponent();

            string sql = "select distinct Thang from View_HangNhap";
            DataSet dsLoc = new DataSet();
            dsLoc = rep.loadfull(sql);
            cbxThang.ItemsSource = dsLoc.Tables[0].DefaultView;
            cbxThang.DisplayMemberPath = "Thang";
            cbxThang.SelectedValuePath = "Thang";
            // Starts on the first month returned, so Xem has a filter value even if the user picks
            // nothing.
            cbxThang.SelectedIndex = 0;

            sql = "select distinct Nam from View_HangNhap";
            dsLoc = rep.loadfull(sql);
            cbxNam.ItemsSource = dsLoc.Tables[0].DefaultView;
            cbxNam.DisplayMemberPath = "Nam";
            cbxNam.SelectedValuePath = "Nam";
            cbxNam.SelectedIndex = 0;
        }

        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            // The combos' displayed Text is used, with single quotes doubled, as string literals
            // in the filter.
            string strNam = cbxNam.Text.Replace("'", "''");
            string strThang = cbxThang.Text.Replace("'", "''");
            string sql = "select MaPN, NgayNhap, MaNVNHap, TenNVNhap,NhaSanXuat,MaMH,TenMH, SoLuongNhap, DonGiaNhap, Thue, Thang, Nam from View_HangNhap where Thang = '" + strThang + "' and Nam = '" + strNam + "'";
            DataSet dsBaoCao = new DataSet();
            // The rows are loaded under the table name HangNhap before the DataSet is handed to
            // the report.
            dsBaoCao = rep.load(sql, "HangNhap");

            ReportDocument cryRpt = new ReportDocument();
            // The relative path resolves against the process's current directory, so it depends on
            // the folder the program is started from.
            cryRpt.Load(@"..\..\CrystalReport\BaoCaoNhapHang.rpt");
            cryRpt.SetDataSource(dsBaoCao);
            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            crystalReportsViewer1.ViewerCore.ReportSource = cryRpt;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
        }
    }
}
