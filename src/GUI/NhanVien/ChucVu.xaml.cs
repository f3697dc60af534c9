/*
 * Shows the rows returned by chucvu.load() in a grid and lets the user add, edit, delete and
 * filter them. Add and edit open a ChucVuInput dialog that is given the grid. Delete, refresh and
 * load rebind the grid to a fresh chucvu.load(). Search filters a freshly loaded table in memory
 * with util.SearchInDataTable. The code depends on column order: column 0 is the key used for edit
 * and delete, and columns 1 to 3 fill the edit dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data;

namespace QLLinhKien.GUI.NhanVien
{
    /// <summary>
    /// Interaction logic for ChucVu.xaml
    /// </summary>
    public partial class ChucVu : UserControl
    {
        private QLLinhKien.BLL.CHUCVU_BLL chucvu = new BLL.CHUCVU_BLL();
        private BLL.Utility util = new BLL.Utility();

        public ChucVu()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Binds the DefaultView of the first table in the returned DataSet.
            dtgChucVu.ItemsSource = chucvu.load().Tables[0].DefaultView;
        }

        private void btnThem_Click(object sender, RoutedEventArgs e)
        {
            // Passing false with an empty key opens the dialog in add mode.
            ChucVuInput newWindow = new ChucVuInput(dtgChucVu, false, "");
            newWindow.ShowDialog();
        }

        private void btnSua_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected, the dialog still opens in edit mode, with an empty key and
            // blank fields.
            string macv = "";
            DataRowView selected = dtgChucVu.SelectedItem as DataRowView;
            if (selected != null)
            {
                macv = selected.Row[0].ToString();
            }
            ChucVuInput newWindow = new ChucVuInput(dtgChucVu, true, macv);
            if (selected != null)
            {
                newWindow.txtTenChucVu.Text = selected.Row[1].ToString();
                newWindow.txtHeSoLuong.Text = selected.Row[2].ToString();
                // The value is set as a string, so it selects an item only if the combo box's
                // selected values compare equal to that string.
                newWindow.cbxQuyen.SelectedValue = selected.Row[3].ToString();
            }

               newWindow.ShowDialog();

            
        }

        private void btnXoa_Click(object sender, RoutedEventArgs e)
        {
            System.Collections.Generic.List<string> ListMaCV = new System.Collections.Generic.List<string>();
            // Every selected row that is a DataRowView adds its key. Any other item is skipped.
            for (int i = 0; i < dtgChucVu.SelectedItems.Count; i++)
            {
                DataRowView rowselected = dtgChucVu.SelectedItems[i] as DataRowView;
                if (rowselected != null)
                {
                    ListMaCV.Add(rowselected.Row[0].ToString());///cot dau tien
                }
            }

            foreach (string StrRow in ListMaCV)
            {
                // Each key is deleted in a separate call and the result is ignored. The grid is
                // then reloaded once, after all the deletes.
                bool b=chucvu.deleteCV(StrRow);
            }

            dtgChucVu.ItemsSource = chucvu.load().Tables[0].DefaultView;
        }
          

        private void btnTimKiem_Click(object sender, RoutedEventArgs e)
        {
            // Both filters apply in turn. When both boxes are filled, a row must match both. An
            // empty box skips its filter.
            DataTable tableSearchResult = chucvu.load().Tables[0];
            if (txtMaCV.Text != "")
                tableSearchResult = util.SearchInDataTable(tableSearchResult, txtMaCV.Text, "Mã Chức Vụ");
            if(txtTenCV.Text != "")
                tableSearchResult = util.SearchInDataTable(tableSearchResult, txtTenCV.Text, "Tên Chức Vụ");    
            dtgChucVu.ItemsSource = tableSearchResult.DefaultView ;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            txtMaCV.Text = "";
            txtTenCV.Text = "";
            // Clears both boxes, then reuses the load handler to show the full list again.
            UserControl_Loaded(sender, e);
        }
        
    }
}
