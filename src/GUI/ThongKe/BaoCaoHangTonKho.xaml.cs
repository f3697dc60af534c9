/*
 * Stock-on-hand report control: each click on Xem reads every row of View_HangTon, with no filter,
 * into a DataSet under the name HangTon and shows it with the BaoCaoHangTon Crystal Reports
 * document.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Data;

namespace QLLinhKien.GUI.ThongKe
{
    /// <summary>
    /// Interaction logic for BaoCaoHangTonKho.xaml
    /// </summary>
    public partial class BaoCaoHangTonKho : UserControl
    {
        Report_BLL rep = new Report_BLL();
        public BaoCaoHangTonKho()
        {
            InitializeComponent();
        }

        private void cmdXem_Click(object sender, RoutedEventArgs e)
        {
            string sql = "select MaMH, TenMH, TenLoai, TenNSX, SoLuongTon from View_HangTon";
            DataSet dsBaoCao = new DataSet();
            dsBaoCao = rep.load(sql,"HangTon");

            ReportDocument cryRpt = new ReportDocument();
            // The relative path resolves against the process's current directory, so it depends on
            // the folder the program is started from.
            cryRpt.Load(@"..\..\CrystalReport\BaoCaoHangTon.rpt");
            cryRpt.SetDataSource(dsBaoCao);
            // The report shown before is disposed, so its engine job is released.
            (crystalReportsViewer1.ViewerCore.ReportSource as ReportDocument)?.Dispose();
            crystalReportsViewer1.ViewerCore.ReportSource = cryRpt;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
        }
    }
}
