/*
 * Shows a chosen export slip in a Crystal Reports viewer. The constructor fills the combo box with
 * the distinct MaPX values from View_PhieuXuat. cmdXem queries the rows for the chosen value,
 * loads them into a DataSet under the name "PhieuXuat", binds that to the report file and replaces
 * the viewer's current report.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Data;

namespace QLLinhKien.GUI.ThongKe
{
    /// <summary>
    /// Interaction logic for ReportPhieuXuat.xaml
    /// </summary>
    public partial class ReportPhieuXuat : UserControl
    {
        BLL.Report_BLL rep = new BLL.Report_BLL();
        public ReportPhieuXuat()
        {
            InitializeComponent();
            string query = "select distinct MaPX from View_PhieuXuat";
            DataSet ds = new DataSet();
            ds= rep.loadfull(query);
            cbxMaPX.ItemsSource = ds.Tables[0].DefaultView;
            cbxMaPX.DisplayMemberPath = "MaPX";
            cbxMaPX.SelectedValuePath = "MaPX";
            // Preselects the first MaPX. If the list is empty, nothing is selected.
            cbxMaPX.SelectedIndex = 0;
        }

        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            string masophieu = cbxMaPX.Text;
            // A null value becomes empty, and single quotes are doubled so the value stays inside
            // the SQL literal: A'1 becomes 'A''1'.
            string sql = "select TenNV, MaPX, NgayXuat, MaMH, TenMH, TenKH, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, KhuyenMai  from View_PhieuXuat where MaPX = '" + (masophieu ?? "").Replace("'", "''") + "' ";
            DataSet dt = new DataSet();
            dt = rep.load(sql,"PhieuXuat");
            ReportDocument rpt = new ReportDocument();
            // The path is relative to the working directory, two folders up.
            rpt.Load("..\\..\\CrystalReport\\PhieuXuat.rpt");
            rpt.SetDataSource(dt);
            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            crystalReportsViewer1.ViewerCore.ReportSource = rpt;
            // The side panel is hidden again each time a report is shown.
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
        }

        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
