/*
 * A window that collects free text from a rich text box. On save it passes the text back to its
 * opener through the MyGetData callback and then closes. On cancel it closes without calling back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for ThongTinMatHang.xaml
    /// </summary>
    public partial class ThongTinMatHang : Window
    {
        /// <summary>
        /// The opener assigns this before showing the window. If it is left null, saving just
        /// closes the window.
        /// </summary>
        public GetData MyGetData;
        public delegate void GetData(String getString);

        public ThongTinMatHang()
        {
            InitializeComponent();
        }

        private String ConvertRichTextBoxToString(RichTextBox rtb)
        {
            // The range covers the whole document, and Text returns it as plain text: formatting
            // is dropped and paragraph breaks become line breaks.
            TextRange textRange = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
            return textRange.Text;
        }

        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            // The callback runs before Close, so the opener receives the text while this window is
            // still open.
            if(MyGetData != null)
            MyGetData(ConvertRichTextBoxToString(rtbThongTin));
            this.Close();
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
