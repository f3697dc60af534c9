/*
 * Goods-receipt report control. The constructor lists receipt codes from View_PhieuNhap in a combo
 * box. cmdXem_Click fetches the chosen receipt's rows and shows them in the viewer through the
 * PhieuNhap Crystal Reports template.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Data.SqlClient;
using QLLinhKien.BLL;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using SAPBusinessObjects.WPF.Viewer;

namespace QLLinhKien.GUI.ThongKe
{
    /// <summary>
    /// Interaction logic for ReportPhieuNhap.xaml
    /// </summary>
    public partial class ReportPhieuNhap : UserControl
    {
        private Report_BLL rep = new Report_BLL();
        public ReportPhieuNhap()
        {
            InitializeComponent();
            string StrSQL = "select distinct MaPN from View_PhieuNhap";
            DataSet ds = new DataSet();
            ds = rep.loadfull(StrSQL);
            cbxMaPN.ItemsSource = ds.Tables[0].DefaultView;
            cbxMaPN.DisplayMemberPath = "MaPN";
            cbxMaPN.SelectedValuePath = "MaPN";
            // Preselects the first receipt; if there are no receipts, nothing is selected.
            cbxMaPN.SelectedIndex = 0;
        }

        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            // Single quotes are doubled because the code is pasted into a string literal.
            string key = (cbxMaPN.Text ?? "").Replace("'", "''");
            string StrSQL = "select TenNV, MaPN, NgayNhap, TenNSX, SoLuongNhap, DonGiaNhap, Thue, MaMH, TenMH "
            +" from View_PhieuNhap where MaPN = '"+key+"' ";

            DataSet ds = new DataSet();
            ds = rep.load(StrSQL, "PhieuNhap");
            //gọi lenh đinh dang báo cáo:
            ReportDocument report = new ReportDocument();
            // Loaded from a path relative to the working directory, as in the revenue report.
            report.Load(@"..\..\CrystalReport\PhieuNhap.rpt");
            report.SetDataSource(ds);

            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            this.crystalReportsViewer1.ViewerCore.ReportSource = report;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
        }

        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {

        }

    }
}
