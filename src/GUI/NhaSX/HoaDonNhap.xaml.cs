/*
 * Shows one import slip as a Crystal Reports document in a viewer window and, on print, exports it
 * to PDF. The load and print handlers both query View_PhieuNhap for the slip code, bind the
 * resulting DataSet to a report loaded from a relative .rpt path, and give it to the viewer. Print
 * builds a fresh report, replaces the viewer's current one, then writes the file.
 */
using SAPBusinessObjects.WPF.Viewer.Constants;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhaSX
{
    /// <summary>
    /// Interaction logic for HoaDonNhap.xaml
    /// </summary>
    public partial class HoaDonNhap : Window
    {
        private string strMaPN;
        Report_BLL rep = new Report_BLL();
        public HoaDonNhap(string mapn)
        {
            strMaPN = mapn;
            InitializeComponent();
            // The report shown last is disposed when the window closes.
            Closed += delegate { (crystalReportsViewer1.ViewerCore.ReportSource as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Dispose(); };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Single quotes in the code are doubled so it stays inside the SQL string literal, and
            // a null code becomes an empty one.
            string temp = "select TenNV, MaPN, NgayNhap, TenNSX, SoLuongNhap, DonGiaNhap, Thue, MaMH, TenMH  from View_PhieuNhap where MaPN = '" + (strMaPN ?? "").Replace("'", "''") + "' ";
            DataSet ds = new DataSet();
            
            ds = rep.load(temp, "PhieuNhap");
            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // The relative path resolves against the process's working directory, two folders up.
            rpt.Load(@"..\..\CrystalReport\PhieuNhap.rpt");
            rpt.SetDataSource(ds);
            crystalReportsViewer1.ViewerCore.ReportSource = rpt;
            // Hides the viewer's side panel so only the report pages show.
            crystalReportsViewer1.ToggleSidePanel = SidePanelKind.None;
        }

        private void cmdThoat_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {
            string temp = "select TenNV, MaPN, NgayNhap, TenNSX, SoLuongNhap, DonGiaNhap, Thue, MaMH, TenMH  from View_PhieuNhap where MaPN = '" + (strMaPN ?? "").Replace("'", "''") + "' ";
            DataSet ds = new DataSet();

            ds = rep.load(temp, "PhieuNhap");
            CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            rpt.Load(@"..\..\CrystalReport\PhieuNhap.rpt");
            rpt.SetDataSource(ds);
            // The report built on load, or by the print before, is disposed as this one replaces it.
            (crystalReportsViewer1.ViewerCore.ReportSource as CrystalDecisions.CrystalReports.Engine.ReportDocument)?.Dispose();
            crystalReportsViewer1.ViewerCore.ReportSource = rpt;
            crystalReportsViewer1.ToggleSidePanel = SidePanelKind.None;
            // The PDF is written relative to the working directory, and its name wraps the slip
            // code in single quotes.
            rpt.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, "PhieuNhap_ '" + strMaPN + "'.pdf");
        }
    }
}
