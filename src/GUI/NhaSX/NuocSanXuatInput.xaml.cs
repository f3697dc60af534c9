/*
 * A dialog that adds or updates a NUOCSX record whose value is picked from a combo box filled with
 * NUOC_BLL rows. On save, updateClick decides between updating the record under the caller's
 * strCode and inserting one under a code from util.GenerateCode. It then reloads the caller's grid
 * and closes.
 */
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.NhaSX
{
    /// <summary>
    /// Interaction logic for NuocSanXuatInput.xaml
    /// </summary>
    public partial class NuocSanXuatInput : Window
    {
        private DataGrid dgNuocSX;
        bool updateClick;
        private string strCode;
        NUOCSX_BLL nuocsx = new NUOCSX_BLL();
        NUOC_BLL nuoc = new NUOC_BLL();
        Utility util = new Utility();
        public NuocSanXuatInput(DataGrid dgNuocSX, bool updateClick,string strCode)
        {
            this.dgNuocSX = dgNuocSX;
            this.updateClick = updateClick;
            this.strCode = strCode;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbNuocSX.ItemsSource=nuoc.load().Tables[0].DefaultView;
            this.cbNuocSX.DisplayMemberPath = "TenNuoc";
            // The selected value is the TenNuoc text itself rather than a key, and that text is
            // what gets saved.
            this.cbNuocSX.SelectedValuePath = "TenNuoc";
            // Preselecting the first row gives SelectedValue a value before save, provided the
            // NUOC table has at least one row.
            this.cbNuocSX.SelectedIndex = 0;
        }

        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            if (updateClick)
            {
                nuocsx.updateNUOCSX(strCode,strCode, this.cbNuocSX.SelectedValue.ToString());
            }
            else
            {
                string strNuocSXCode = util.GenerateCode("NUOCSX", "MaNuocSX");
                nuocsx.insertNUOCSX(strNuocSXCode, this.cbNuocSX.SelectedValue.ToString());
            }
            // Reloading the grid passed in by the caller shows the change without the caller doing
            // anything after the dialog closes.
            dgNuocSX.ItemsSource = nuocsx.load().Tables[0].DefaultView;
            this.Close();
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
