/*
 * A panel listing accounts from QUANTRI_BLL, with in-memory search by account, employee code and
 * employee name, deletion, and an entry point for editing. A search reloads the full table and
 * applies each non-empty filter to the previous result. Delete and edit look up the account's
 * KHQuyền through getPower and refuse rows where it is AD. After a delete or refresh, the grid is
 * reloaded from the data layer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.QuanTri
{
    /// <summary>
    /// Interaction logic for QuanTri.xaml
    /// </summary>
    public partial class QuanTri : UserControl
    {
        QUANTRI_BLL quantri = new QUANTRI_BLL();
        Utility util = new Utility();
        public QuanTri()
        {
            InitializeComponent();
        }     
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            dtgTaiKhoan.ItemsSource = quantri.load().Tables[0].DefaultView;
        }

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            DataTable dt = new DataTable();
            dt = quantri.load().Tables[0];
            // Filters receive raw, untrimmed text; Trim is only the emptiness test.
            if (this.txtTaiKhoan.Text.Trim() != "")
            {
                dt = util.SearchInDataTable(dt, this.txtTaiKhoan.Text, "Tài Khoản");
            }
            if (this.txtMaNV.Text.Trim() != "")
            {
                dt = util.SearchInDataTable(dt, this.txtMaNV.Text, "Mã Nhân Viên");
            }
            if (this.txtTenNV.Text.Trim() != "")
            {
                dt = util.SearchInDataTable(dt, this.txtTenNV.Text, "Tên Nhân Viên");
            }
            dtgTaiKhoan.ItemsSource = dt.DefaultView;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            dtgTaiKhoan.ItemsSource = quantri.load().Tables[0].DefaultView;
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            if (dtgTaiKhoan.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn tài khoản cần xóa", "Thông Báo");
            }
            else
            {
                // Rows are deleted one by one in selection order; the first admin row met stops
                // the loop, so rows before it stay deleted and rows after it are left untouched.
                // Either way the list is reloaded afterwards.
                for (int i = 0; i < dtgTaiKhoan.SelectedItems.Count; i++)
                {
                    // Selected items that are not DataRowView are skipped.
                    DataRowView dr = dtgTaiKhoan.SelectedItems[i] as DataRowView;
                    if (dr != null)
                    {
                        // The first column of the row is used as the account key for both getPower
                        // and deleteQT.
                        string tk = dr.Row[0].ToString();
                        // Assumes getPower returns a row; the value is trimmed, so a padded "AD "
                        // also counts as admin.
                        if (quantri.getPower(tk).Tables[0].Rows[0]["KHQuyền"].ToString().Trim() == "AD")
                        {
                            MessageBox.Show("Không thể xóa tài khoản Admin", "Thông Báo");
                            break;
                        }
                        else { quantri.deleteQT(tk); }
                    }
                }
                dtgTaiKhoan.ItemsSource = quantri.load().Tables[0].DefaultView;
            }
        }

        private void btnSuaTaiKhoan_Click(object sender, RoutedEventArgs e)
        {
            if (dtgTaiKhoan.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn tài khoản cần sửa đổi", "Thông Báo");
                return;
            }
            // With several rows selected, only SelectedItem, the first of the selection, is
            // edited.
            string tk = "";
            DataRowView dr = dtgTaiKhoan.SelectedItem as DataRowView;
            // If the selection is not a DataRowView, tk stays empty and is still passed to
            // getPower.
            if (dr != null)
            {
                tk = dr.Row[0].ToString();
            }
            if (quantri.getPower(tk).Tables[0].Rows[0]["KHQuyền"].ToString().Trim() == "AD")
            {
                MessageBox.Show("Không thể xóa tài khoản Admin", "Thông Báo");
            }
            else
            {
                // The grid is handed to the dialog, and this handler does no reload after the
                // modal dialog returns.
                SuaTaiKhoanInput accAddForm = new SuaTaiKhoanInput(this.dtgTaiKhoan, tk);
                accAddForm.ShowDialog();
            }
        }
    }
}
