/*
 * A WPF user control that shows warranty slips from PHIEUBAOHANH_BLL in the grid dtgPhieuBH and
 * lets the user view, filter, reset and delete them. Every handler calls phieubh.load() again
 * instead of keeping a cached table, so each action works on freshly loaded rows. Viewing fills a
 * ViewBaoHanh dialog from the selected slip's code, and searching narrows the loaded table with
 * Utility.SearchInDataTable, one filter after another.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QLLinhKien.BLL;
using System.Data;
namespace QLLinhKien.GUI.BaoHanh
{
    /// <summary>
    /// Interaction logic for BaoHanh.xaml
    /// </summary>
    public partial class BaoHanh : UserControl
    {
        PHIEUBAOHANH_BLL phieubh = new PHIEUBAOHANH_BLL();
        Utility util = new Utility();
        public BaoHanh()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid is bound on Loaded, not in the constructor, so the first query runs when
            // the control is shown.
            dtgPhieuBH.ItemsSource = phieubh.load().Tables[0].DefaultView;
        }

        private void btnXemPhieu_Click(object sender, RoutedEventArgs e)
        {
            if (dtgPhieuBH.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn phiếu nhập", "Thông báo");
            }
            else
            {
                string mapbh = "";
                // With several rows selected, SelectedItem is only one of them. If it is not a
                // DataRowView, mapbh stays empty.
                DataRowView drv = dtgPhieuBH.SelectedItem as DataRowView;
                if (drv != null)
                {
                    mapbh = drv.Row[0].ToString();
                }
                ViewBaoHanh vbh = new ViewBaoHanh();
                DataTable dt =new DataTable();
                dt = phieubh.load().Tables[0];
                // The first row is kept when no row's first column equals mapbh.
                DataRow row = dt.Rows[0];
                foreach (DataRow r in dt.Rows)
                {
                    if (r[0].ToString() == mapbh)
                    {
                        row = r;
                        break;
                    }
                }
                vbh.lblMaPhieuBH.Content = row["Mã Phiếu Bảo Hành"].ToString();
                vbh.lblTenNV.Content = row["Tên Nhân Viên"].ToString();
                vbh.lblTenKH.Content = row["Tên Khách Hàng"].ToString();
                // The date goes through its string form and is parsed back with the current
                // culture before being shortened.
                vbh.lblNgayLapPhieu.Content = DateTime.Parse(row["Ngày Bảo Hành"].ToString()).ToShortDateString();
                // The detail lines are queried by mapbh, not by the matched row's code.
                vbh.dtgBH.ItemsSource = phieubh.loadTenMH(mapbh).Tables[0].DefaultView;
                // ShowDialog blocks this handler until the dialog is closed.
                vbh.ShowDialog();
            }
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = new DataTable();
            dt = phieubh.load().Tables[0];
            // The filters chain, each searching the previous result. For example, filling both
            // name boxes keeps only rows that match both.
            if (txtTenNV.Text != "")
                dt = util.SearchInDataTable(dt, txtTenNV.Text, "Tên Nhân Viên");
            if (txtTenKH.Text != "")
                dt = util.SearchInDataTable(dt, txtTenKH.Text, "Tên Khách Hàng");
            if (dtpNgayBH.SelectedDate != null)
                dt = util.SearchInDataTable(dt, dtpNgayBH.SelectedDate.ToString(), "Ngày Bảo Hành");
            dtgPhieuBH.ItemsSource = dt.DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtTenNV.Text = "";
            txtTenKH.Text = "";
            // Clearing the inputs lets a later search start with no filter.
            dtpNgayBH.SelectedDate = null;
            dtgPhieuBH.ItemsSource = phieubh.load().Tables[0].DefaultView;
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            if (dtgPhieuBH.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn phiếu bảo hành cần xóa thông tin", "Thông Báo");
            }
            else
            {
                // The codes are collected first, so the selection is read in full before any
                // delete runs.
                List<string> mapbh = new List<string>();
                for (int i = 0; i < dtgPhieuBH.SelectedItems.Count; i++)
                {
                    DataRowView drv = dtgPhieuBH.SelectedItems[i] as DataRowView;
                    if (drv != null)
                    {
                        mapbh.Add(drv.Row[0].ToString());
                    }
                }
                foreach (string ma in mapbh)
                { phieubh.deletePBH(ma); }
                // The grid is reloaded so the deleted slips disappear.
                dtgPhieuBH.ItemsSource = phieubh.load().Tables[0].DefaultView;
            }
        }
    }
}
