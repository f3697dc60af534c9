/*
 * A login form whose two buttons re-raise their clicks as this control's OnLogin and OnCancel
 * events. The public events hand each subscription to a private backing event. Handlers receive
 * the control itself as sender, along with the button's original RoutedEventArgs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.Login
{
    public partial class LoginControl : UserControl
    {
        private event EventHandler OnLoginEvent;
        private event EventHandler OnCancelEvent;
        
        /// <summary>
        /// This nested delegate hides System.EventHandler inside the class, so both events take
        /// RoutedEventArgs rather than EventArgs.
        /// </summary>
        public delegate void EventHandler(object sender, RoutedEventArgs e);
        public event EventHandler OnLogin
        {
            add { OnLoginEvent += value; }
            remove { OnLoginEvent -= value; }
        }

        public event EventHandler OnCancel
        {
            add { OnCancelEvent += value; }
            remove { OnCancelEvent -= value; }
        }

        public LoginControl()
        {
            InitializeComponent();
        }
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // The sender is this control, not the button, so handlers see the control that raised
            // the event.
            OnLoginEvent(this, e);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OnCancelEvent(this, e);
        }

        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }
    }
}
