/*
 * Hosts a Frame and routes a page-navigation command into it. Once the control loads, it shows the
 * account, staff code and staff name held in static fields of GUI.Variable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using QLLinhKien.BLL;

namespace QLLinhKien
{
    /// <summary>
    /// Interaction logic for Load.xaml
    /// </summary>
    public partial class Load : UserControl
    {
        #region "Setup Value"
        private QUANTRI_BLL quantri = new QUANTRI_BLL();
        private Utility util = new Utility();
        #endregion

        #region "Source Code"
        public Load()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The command parameter is cast to a string and navigated to as a relative URI, so it must
        /// be a page path; a non-string parameter makes the cast throw.
        /// </summary>
        private void GoToPageExecuteHandler(object sender, ExecutedRoutedEventArgs e)
        {
            frmContent.NavigationService.Navigate(new Uri((String)e.Parameter, UriKind.Relative));
        }

        private void GoToPageCanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled.
            e.CanExecute = true;
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            TK.Content = GUI.Variable.strUserAccount;
            MaNV.Content = GUI.Variable.strMaNV;
            TenNV.Content = GUI.Variable.strTenNV;
        }

    }
}
