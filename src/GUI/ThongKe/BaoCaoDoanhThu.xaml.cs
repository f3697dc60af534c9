/*
 * Revenue report control. The constructor fills the month and year combo boxes with distinct
 * values from View_DoanhThu. Both buttons query that view for the chosen month and year and bind
 * the rows to the BaoCaoDoanhThu Crystal Reports template: one shows the report in the viewer, the
 * other exports it as a PDF.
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
    /// Interaction logic for BaoCaoDoanhThu.xaml
    /// </summary>
    public partial class BaoCaoDoanhThu : UserControl
    {
        private Report_BLL rep = new Report_BLL();
        public BaoCaoDoanhThu()
        {
            InitializeComponent();
            // Months and years are listed separately, so a chosen pair may have no revenue rows
            // and give an empty report.
            string StrSQL = "select distinct Thang from View_DoanhThu";
            DataSet ds = new DataSet();
            ds = rep.loadfull(StrSQL);
            cbxThang.ItemsSource = ds.Tables[0].DefaultView;
            cbxThang.DisplayMemberPath = "Thang";
            cbxThang.SelectedValuePath = "Thang";
            cbxThang.SelectedIndex = 0;

            StrSQL = "select distinct Nam from View_DoanhThu";
            ds = rep.loadfull(StrSQL);
            cbxNam.ItemsSource = ds.Tables[0].DefaultView;
            cbxNam.DisplayMemberPath = "Nam";
            cbxNam.SelectedValuePath = "Nam";
            cbxNam.SelectedIndex = 0;
        }

        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            // Reads the combo boxes' displayed text and doubles single quotes, because the values
            // are pasted into string literals.
            string nam = (cbxNam.Text ?? "").Replace("'", "''");
            string thang = (cbxThang.Text ?? "").Replace("'", "''");
            
            ReportDocument report = new ReportDocument();

            String StrSQL;

            StrSQL = "select Thang, Nam, MaMH, TenMH, NhaSanXuat, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, MaPX from View_DoanhThu where Nam = '"+nam+"' and Thang = '"+thang+"'";

            DataSet ds = new DataSet();
            ds = rep.load(StrSQL, "DoanhThu");
           
            // The path is relative to the working directory, so the template is found only when
            // the program runs two folders below the folder that holds CrystalReport.
            report.Load(@"..\..\CrystalReport\BaoCaoDoanhThu.rpt");
            report.SetDataSource(ds);
            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            this.crystalReportsViewer1.ViewerCore.ReportSource = report;
            this.crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
        }

        private void cmdIn_Click(object sender, RoutedEventArgs e)
        {
            string nam = (cbxNam.Text ?? "").Replace("'", "''");
            string thang = (cbxThang.Text ?? "").Replace("'", "''");
            
            String StrSQL;

            StrSQL = "select Thang, Nam, MaMH, TenMH, NhaSanXuat, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, MaPX from View_DoanhThu where Nam = '" + nam + "' and Thang = '" + thang + "'";

            DataSet ds = new DataSet();
            ds = rep.load(StrSQL, "DoanhThu");

            ReportDocument report = new ReportDocument(); 
            report.Load(@"..\..\CrystalReport\BaoCaoDoanhThu.rpt");
            report.SetDataSource(ds);
            
            // Writes DoanhThu.pdf into the current working directory; nothing is shown in the
            // viewer.
            report.ExportToDisk(ExportFormatType.PortableDocFormat,"DoanhThu.pdf");
            // Disposed at once because this document is never handed to the viewer.
            report.Dispose();
        }
    }
}
