/*
 * Shows the printed sales slip for one slip code. It selects that slip's rows from View_PhieuXuat,
 * binds the DataSet to the PhieuXuat.rpt Crystal Reports template and puts it in the viewer. The
 * print button repeats the same query and template load on its own ReportDocument and exports that
 * copy to a PDF file named after the code.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for HoaDonXuat.xaml
    /// </summary>
    public partial class HoaDonXuat : Window
    {
        QLLinhKien.BLL.Report_BLL rep = new BLL.Report_BLL();
        /// <summary>
        /// Slip code passed to the constructor; the print handler reuses it to rebuild the same
        /// query.
        /// </summary>
        private String strMaPX;
        public HoaDonXuat(string mapx)
        {
            InitializeComponent();
            strMaPX = mapx;
            // Single quotes are doubled so the code stays one SQL string literal, e.g. A'1 becomes
            // A''1; a null code becomes an empty string.
            string str = "select TenNV, MaPX, NgayXuat, MaMH, TenMH, TenKH, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, KhuyenMai  from View_PhieuXuat where MaPX = '" + (strMaPX ?? "").Replace("'", "''") + "' ";
            System.Data.DataSet dts = new DataSet();
            dts = rep.load(str, "PhieuXuat");
            CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // The relative path is resolved against the process's current directory.
            report.Load(@"..\..\CrystalReport\PhieuXuat.rpt");
            report.SetDataSource(dts);
            crystalReportsViewer1.ViewerCore.ReportSource = report;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.GroupTree;
            // The shown report is disposed when the window closes.
            Closed += delegate { report.Dispose(); };
        }

        private void cmdThoat_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {
            string str = "select TenNV, MaPX, NgayXuat, MaMH, TenMH, TenKH, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, KhuyenMai  from View_PhieuXuat where MaPX = '" + (strMaPX ?? "").Replace("'", "''") + "' ";
            System.Data.DataSet dts = new DataSet();
            dts = rep.load(str, "PhieuXuat");
            CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            report.Load(@"..\..\CrystalReport\PhieuXuat.rpt");
            report.SetDataSource(dts);
            report.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, "PhieuXuat_ '" + strMaPX + "'.pdf");
            // This copy is never shown, so it is disposed right after the export.
            report.Dispose();
        }
    }
}
