/*
 * Edits one goods item in a window: it fills three lookup lists, checks the typed prices, tax and
 * warranty, then calls MATHANG_BLL to update or insert the row. Each item also owns two files
 * beside the executable: Info\<code>.html holds a free-text description and Image\<code>.jpg holds
 * a picture. The picture, delete-picture and description buttons only stage changes in pathHAsau,
 * the image control and strThongTin. btnLuu_Click writes them to disk after the row is saved, then
 * reloads the caller's grid and closes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Documents;
using System.Text.RegularExpressions;  

using QLLinhKien.BLL;

namespace QLLinhKien.GUI.MatHang
{
    /// <summary>
    /// Interaction logic for MatHangInput.xaml
    /// </summary>
    
    public partial class MatHangInput : Window
    {
        private MATHANG_BLL mathang = new MATHANG_BLL();
        private LOAIHANG_BLL loaihang = new LOAIHANG_BLL();
        private NHASANXUAT_BLL nhasanxuat = new NHASANXUAT_BLL();
        private NUOCSX_BLL nuocsanxuat = new NUOCSX_BLL();
        private QUYDINH_BLL quydinh = new QUYDINH_BLL();
        private Utility util = new Utility();
        /// <summary>
        /// Description file path built from the code passed to the constructor. In insert mode the
        /// saved description goes to a path built from the generated key instead.
        /// </summary>
        private String pathTT = "";
        /// <summary>
        /// Stored picture path for the same code. Window_Loaded rebuilds it the same way in update
        /// mode, and save compares it with pathHAsau to decide whether the picture changed.
        /// </summary>
        private String pathHA = "";
        /// <summary>
        /// Source file chosen in the picture dialog; empty until a file is chosen, and kept when
        /// the dialog is later cancelled.
        /// </summary>
        private String pathHAsau = "";
        /// <summary>
        /// Description text handed back from the description window through SetValue; it stays
        /// empty until that window calls it.
        /// </summary>
        private string strThongTin = "";
        public static MatHangInput Instance;

        /// <summary>
        /// Passed as the GetData delegate to ThongTinMatHang in btnThongTinMatHang_Click, so the
        /// other window can push its text back into strThongTin.
        /// </summary>
        public void SetValue(string value)
        {
            strThongTin = value;
        }
          
        private String appStartPath;
        private DataGrid dgMatHang;
        /// <summary>
        /// True edits the row keyed by strCode; false inserts a new row under a generated key.
        /// </summary>
        private Boolean updateClick;
        private String strCode;

        private string ConvertRichTextBoxToString(RichTextBox rtb)
        {
            TextRange textRange = new TextRange(rtb.Document.ContentStart, rtb.Document.ContentEnd);
            return textRange.Text;
        }
        /// <summary>
        /// Paths are built before InitializeComponent from the trimmed code, so for the code " MH01
        /// " pathHA becomes &lt;exe folder&gt;\Image\MH01.jpg. strCode must not be null, since Trim
        /// is called on it.
        /// </summary>
        public MatHangInput(DataGrid dgMatHang, bool updateClick, String strCode)
        {
            appStartPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            this.dgMatHang = dgMatHang;
            this.updateClick = updateClick;
            this.strCode = strCode.Trim();
            pathTT = appStartPath + "\\Info\\" + strCode.Trim() +".html";
            pathHA = appStartPath + "\\Image\\" + strCode.Trim() + ".jpg";
            InitializeComponent();
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns true when a check fails. Checks run in a fixed order: name, buy price, sell
        /// price, tax, then warranty. Most failures show a message, paint the box yellow, focus it
        /// and return at once; the TextChanged handlers paint the box white again once it is
        /// edited.
        /// </summary>
        private bool CheckCondition()
        {
            //hàm trả về kiểu đúng sai theo điều kiện kí các bướ này là cơ bản nên không nói lại
            bool error = false;

            // Both price boxes are rewritten through util.RemoveComma first, so the user sees the
            // rewritten text, and the regex checks and the save both use it.
            txtGiaBan.Text = util.RemoveComma(txtGiaBan.Text);
            txtGiaMua.Text = util.RemoveComma(txtGiaMua.Text);
            // Accepts digits with at most one dot between two digit runs: "120" and "12.5" pass,
            // while "-5", ".5", "5." and "1e3" fail. Warranty uses the digits-only pattern, so
            // "12.5" months fails.
            string regex = @"^((\d+)\.)?(\d+)$";
            string regexGia = @"^((\d+)\.)?(\d+)$";
            string regexPT = @"^(\d+)$";
            string regexTh = @"^((\d+)\.)?(\d+)$";
            Regex regexObj = new Regex(regex);
            Regex regexGiaObj = new Regex(regexGia);
            Regex regexPTObj = new Regex(regexPT);
            Regex regexThObj = new Regex(regexTh);
            if (txtTenMatHang.Text == "")
            {
                error = true;
                MessageBox.Show("Chưa nhập tên mặt hàng", "Thông Báo");
                txtTenMatHang.Background = Brushes.Yellow;
                txtTenMatHang.Focus();
                return error;
            }
            else if (txtGiaMua.Text == "")
            {
                error = true;
                MessageBox.Show("Chưa nhập giá mua vào", "Thông Báo");
                txtGiaMua.Background = Brushes.Yellow;
                txtGiaMua.Focus();
                return error;
            }
            else
            {
                if (!regexObj.IsMatch(txtGiaMua.Text.Trim()))
                {
                    error = true;
                    MessageBox.Show("Giá mua phải là số", "Thông Báo");
                    txtGiaMua.Background = Brushes.Yellow;
                    txtGiaMua.Focus();
                    return error;
                }
                else
                {
                    // Parse runs only after the regex has matched the trimmed text. The cap is
                    // strict, so 5000000000 itself passes.
                    if (Double.Parse(txtGiaMua.Text.Trim()) > 5000000000)
                    {
                        error = true;
                        MessageBox.Show("Giá mua không được bé hơn 5000không được lớn hơn 5000000000", "Thông Báo");
                        txtGiaMua.Background = Brushes.Yellow;
                        txtGiaMua.Focus();
                        return error;
                    }
                    else
                    {
                        if (txtGiaBan.Text == "")
                        {
                            error = true;
                            MessageBox.Show("Chưa nhập vào giá bán ra", "Thông Báo");
                            txtGiaBan.Background = Brushes.Yellow;
                            txtGiaBan.Focus();
                            return error;
                        }
                        else
                        {
                            if (!regexGiaObj.IsMatch(txtGiaBan.Text.Trim()))
                            {
                                error = true;
                                MessageBox.Show("Giá bán phải là số", "Thông Báo");
                                txtGiaBan.Background = Brushes.Yellow;
                                txtGiaBan.Focus();
                                return error;
                            }
                            else
                            {
                                // From here the sell-price cap, the sell-versus-buy comparison and
                                // the empty-tax check do not return, so several messages can
                                // appear in a row. For example, buy 200, sell 150 and an empty tax
                                // show the comparison message, then the empty-tax message, then
                                // the tax-format message, which returns.
                                if (Double.Parse(txtGiaBan.Text.Trim()) > 7000000000)
                                {
                                    error = true;
                                    MessageBox.Show("Giá bán ra không được bé hơn 7000và không được lớn hơn 7000000000", "Thông Báo");
                                    txtGiaBan.Background = Brushes.Yellow;
                                    txtGiaBan.Focus();
                                }
                                // Equal prices pass; only a sell price strictly below the buy
                                // price is flagged, and both boxes are highlighted.
                                if (Double.Parse(txtGiaBan.Text.Trim()) < Double.Parse(txtGiaMua.Text.Trim()))
                                {
                                    error = true;
                                    MessageBox.Show("Giá bán ra phải lớn hơn giá mua vào", "Thông Báo");
                                    txtGiaMua.Background = Brushes.Yellow;
                                    txtGiaBan.Background = Brushes.Yellow;
                                    txtGiaMua.Focus();
                                }
                                if (txtThue.Text == "")
                                {
                                    error = true;
                                    MessageBox.Show("Chưa nhập thuế", "Thông Báo");
                                    txtThue.Background = Brushes.Yellow;
                                    txtThue.Focus();
                                }
                                if (!regexThObj.IsMatch(txtThue.Text.Trim()))
                                {
                                    error = true;
                                    MessageBox.Show("Thuế phải là số", "Thông Báo");
                                    txtThue.Background = Brushes.Yellow;
                                    txtThue.Focus();
                                    return error;
                                }
                                else
                                {
                                    // Tax above 1000 is rejected. The tax pattern allows a decimal
                                    // such as 10.5.
                                    if (Double.Parse(txtThue.Text.Trim()) > 1000)
                                    {
                                        error = true;
                                        MessageBox.Show("Thuế vượt quá mức thuế tối đa", "Thông Báo");
                                        txtThue.Background = Brushes.Yellow;
                                        txtThue.Focus();
                                        return error;
                                    }
                                    else
                                    {
                                        if (txtThoiGianBH.Text == "")
                                        {
                                            error = true;
                                            MessageBox.Show("Chưa nhập thời gian bảo hành", "Thông Báo");
                                            txtThoiGianBH.Background = Brushes.Yellow;
                                            txtThoiGianBH.Focus();
                                            return error;
                                        }
                                        else
                                        {
                                            if (!regexPTObj.IsMatch(txtThoiGianBH.Text.Trim()))
                                            {
                                                error = true;
                                                MessageBox.Show("Thời gian bảo hành phải là số", "Thông Báo");
                                                txtThoiGianBH.Background = Brushes.Yellow;
                                                txtThoiGianBH.Focus();
                                                return error;
                                            }
                                            else
                                            {
                                                // Warranty is limited to 120. The box accepts digits
                                                // only, so "0" passes.
                                                if (Double.Parse(txtThoiGianBH.Text.Trim()) > 120)
                                                {
                                                    error = true;
                                                    MessageBox.Show("Thời gian bảo hành vượt quá thời gian bảo hành tối đa", "Thông Báo");
                                                    txtThoiGianBH.Background = Brushes.Yellow;
                                                    txtThoiGianBH.Focus();
                                                    return error;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Also reached with true when only the non-returning checks failed, for example a sell
            // price of 8000000000 with valid tax and warranty.
            return error;
        }

        /// <summary>
        /// Nothing is written unless CheckCondition returns false. The order is database row first,
        /// then description file, then picture. File errors are caught and shown, but the grid is
        /// still reloaded and the window closed.
        /// </summary>
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            ThongTinMatHang youForm = new ThongTinMatHang();

            if (CheckCondition())
            {
                return;
            }
            else
            {
                if (updateClick == true)
                {
                    // The trimmed code is passed twice, as both the key and the new code, so an
                    // update keeps the key. All three combo boxes need a selection, since
                    // SelectedValue.ToString() is called on each.
                    mathang.updateMH(strCode.Trim(), strCode.Trim(), cbLoaiHang.SelectedValue.ToString(), txtTenMatHang.Text,
                                        cbNhaSX.SelectedValue.ToString() ,txtGiaMua.Text, txtGiaBan.Text,
                                        txtThue.Text, txtThoiGianBH.Text, cbNuocSanXuat.SelectedValue.ToString());

                    try
                    {
                        // A description file is created only when there is text, but an existing
                        // one is always rewritten. If SetValue was never called, an existing file
                        // is overwritten with just a line break.
                        if (File.Exists(pathTT) == false && strThongTin.Trim() != "")
                        {
                            StreamWriter output = new StreamWriter(@pathTT);
                            //ghi nội dung vào file
                            output.WriteLine(strThongTin);
                            //đóng file
                            output.Close();
                        }
                        else if (File.Exists(pathTT) == true)
                        {
                            StreamWriter output = new StreamWriter(@pathTT);
                            //ghi nội dung vào file
                            output.WriteLine(strThongTin);
                            //đóng file
                            output.Close();
                        }
                    }
                    catch
                    {
                        MessageBox.Show("Không được sửa thông tin", "Thông Báo");
                    }
                    // Skipped when pathHAsau equals the stored path exactly, so the stored picture
                    // is not copied onto itself.
                    if (pathHA != pathHAsau)
                    {
                        try
                        {
                            // No new file was chosen, so the stored picture is deleted only if the
                            // image was cleared with btnXoaAnh_Click.
                            if (pathHAsau == "")
                            {
                                if (imgHinhAnh.Source == null)
                                {
                                    if (File.Exists(pathHA) == true)
                                    {
                                        File.Delete(pathHA);
                                    }
                                }

                            }
                            else
                            {
                                // A file was chosen and is still shown, so the old picture is
                                // replaced by a copy and the control is reloaded from that copy.
                                // If the image was cleared after choosing, the else branch deletes
                                // the stored picture instead.
                                if (imgHinhAnh.Source != null)
                                {
                                    //xoa file hinh anh cu
                                    if (File.Exists(pathHA) == true)
                                    {
                                        File.Delete(pathHA);
                                    }
                                    File.Copy(pathHAsau, @pathHA, true);
                                    imgHinhAnh.Source = new BitmapImage(new Uri(@pathHA, UriKind.Absolute));
                                }
                                else
                                {
                                    if (File.Exists(pathHA) == true)
                                    {
                                        File.Delete(pathHA);
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            MessageBox.Show("Lỗi :" + x.Message, "Thông Báo");
                        }
                    }
                }
                else
                {
                    // The generated key names both the new row and its files.
                    string MaMH = util.GenerateCode("MATHANG", "MaMH");

                    mathang.insertMH(MaMH, cbLoaiHang.SelectedValue.ToString(), txtTenMatHang.Text, cbNhaSX.SelectedValue.ToString(), txtGiaMua.Text,
                                        txtGiaBan.Text, txtThue.Text, txtThoiGianBH.Text, cbNuocSanXuat.SelectedValue.ToString());

                    try
                    {

                        // File.Delete does nothing when the file is missing. The delete uses the
                        // path built from the constructor's code, while the text is written under
                        // the generated key in upper case. The two names match only when that code
                        // equals the key. The file is written even when strThongTin is empty,
                        // giving a file with one line break.
                        File.Delete(pathTT);
                        StreamWriter output = new StreamWriter(appStartPath + "\\Info\\" + MaMH.ToUpper() + ".html");
                        //ghi nội dung vào file
                        output.WriteLine(strThongTin);
                        //đóng file
                        output.Close();

                    }
                    catch
                    {
                        MessageBox.Show("Không thêm được thông tin", "Thông Báo");
                    }
                    try
                    {
                        if (pathHAsau == "")
                        {
                            // A picture cleared with the delete button has no Source.
                            if (imgHinhAnh.Source == null)
                            {
                                if (File.Exists(pathHA) == true)
                                {
                                    File.Delete(pathHA);
                                }
                            }
                        }
                        else
                        {
                            if (imgHinhAnh.Source != null)
                            {
                                //xoa file hinh anh cu
                                if (File.Exists(pathHA) == true)
                                {
                                    File.Delete(pathHA);
                                }

                                // The picture is stored and reloaded under the new key, while the
                                // delete above uses the path from the constructor code.
                                File.Copy(pathHAsau, appStartPath + "\\Image\\" + MaMH.Trim() + ".jpg", true);
                                imgHinhAnh.Source = new BitmapImage(new Uri(appStartPath + "\\Image\\" + MaMH.Trim() + ".jpg", UriKind.Absolute));
                            }
                            else
                            {
                                if (File.Exists(pathHA) == true)
                                {
                                    File.Delete(pathHA);
                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        MessageBox.Show("Lỗi :" + x.Message, "Thông Báo");
                    }
                }
                // Replaces the caller's grid source with a fresh view of the first table, so the
                // grid shows the saved row.
                dgMatHang.ItemsSource = mathang.load().Tables[0].DefaultView;
                Close();
            }
        }

        /// <summary>
        /// Each list is bound to the first table of its load result, showing the name column and
        /// using the code column as SelectedValue. SelectedIndex 0 picks the first row, which gives
        /// btnLuu_Click a value to read.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            cbLoaiHang.ItemsSource = loaihang.load().Tables[0].DefaultView;
            cbLoaiHang.DisplayMemberPath = "Tên Loại";
            cbLoaiHang.SelectedValuePath = "Mã Loại";
            cbLoaiHang.SelectedIndex = 0;

            cbNhaSX.ItemsSource = nhasanxuat.load().Tables[0].DefaultView;
            cbNhaSX.DisplayMemberPath = "Tên Nhà Sản Xuất";
            cbNhaSX.SelectedValuePath = "Mã Nhà Sản Xuất";
            cbNhaSX.SelectedIndex = 0;

            cbNuocSanXuat.ItemsSource = nuocsanxuat.load().Tables[0].DefaultView;
            cbNuocSanXuat.DisplayMemberPath = "Tên Nước Sản Xuất";
            cbNuocSanXuat.SelectedValuePath = "Mã Nước Sản Xuất";
            cbNuocSanXuat.SelectedIndex = 0;

            // Only in update mode is an existing picture shown. The button label shows whether
            // picking a file would replace a picture or add one.
            if (updateClick == true)
            {
                pathHA = appStartPath + "\\Image\\" + strCode.Trim() + ".jpg";
                if (File.Exists(pathHA) == true)
                {
                    btnHinhAnh.Content = "Sửa ảnh";
                    imgHinhAnh.Source = new BitmapImage(new Uri(@pathHA, UriKind.Absolute));
                }
                else
                {
                    btnHinhAnh.Content = "Tải ảnh";
                    imgHinhAnh.Source = null;
                }
            }
        }

        /// <summary>
        /// Only stages the change: the chosen file is shown and remembered in pathHAsau, and
        /// nothing is copied until save.
        /// </summary>
        private void btnHinhAnh_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlgOpen = new Microsoft.Win32.OpenFileDialog();
            dlgOpen.Filter = "Images Files (.jpg)|*.jpg";
            dlgOpen.InitialDirectory = appStartPath;
            dlgOpen.Multiselect = false;
            // ShowDialog returns false on cancel, leaving pathHAsau and the image as they were.
            if (dlgOpen.ShowDialog().Value == true)
            {
                try
                {
                    // OpenFile tests that the file can be read before the image is built from its
                    // path; the stream is closed again so the file is not kept locked.
                    Stream anh = dlgOpen.OpenFile();
                    if (anh != null)
                    {
                        anh.Close();
                        imgHinhAnh.Source = new BitmapImage(new Uri(@dlgOpen.FileName, UriKind.Absolute));
                    }
                    // If opening the file throws, the catch shows the error and pathHAsau keeps
                    // its previous value.
                    pathHAsau = dlgOpen.FileName;
                }
                catch (Exception xe)
                {
                    MessageBox.Show("Không thể đọc được file từ đĩa ! Lỗi :"+ xe.Message,"Thông Báo");
                }
            }
            // The label is recomputed on every exit, whether the dialog was cancelled or not.
            if (imgHinhAnh.Source != null)
            {
                btnHinhAnh.Content = "Sửa Ảnh";
            }
            else
            {
                btnHinhAnh.Content = "Tải Ảnh";
            }
        }

        /// <summary>
        /// Clears only the shown image and keeps pathHAsau. On save, a non-empty pathHAsau with a
        /// null Source leads to the branch that deletes the stored picture.
        /// </summary>
        private void btnXoaAnh_Click(object sender, RoutedEventArgs e)
        {
            if (imgHinhAnh.Source != null)
            {
                imgHinhAnh.Source = null;
            }
            if (imgHinhAnh.Source != null)
            {
                btnHinhAnh.Content = "Sửa Ảnh";
            }
            else
            {
                btnHinhAnh.Content = "Tải Ảnh";
            }
        }

        /// <summary>
        /// Opens the description window with SetValue as its callback. In update mode an existing
        /// description file is preloaded into it.
        /// </summary>
        private void btnThongTinMatHang_Click(object sender, RoutedEventArgs e)
        {
            ThongTinMatHang youForm = new ThongTinMatHang();
            youForm.MyGetData = new ThongTinMatHang.GetData(SetValue);
            if (updateClick == true)
            {
                if (File.Exists(pathTT) == false)
                {

                }
                else
                {
                    StreamReader input = new StreamReader(pathTT);
                    FlowDocument mcFlowDoc = new FlowDocument();

                    // The whole file text goes into one Run inside one Paragraph, so any markup in
                    // it is shown as literal text.
                    mcFlowDoc.Blocks.Add(new Paragraph(new Run(input.ReadToEnd().ToString())));
                    input.Close();

                    youForm.rtbThongTin.Document = mcFlowDoc;
                }
            }
            else
            {
            }
            // Show does not block, so save can run before the description window has called
            // SetValue.
            youForm.Show();
        }

        /// <summary>
        /// Each TextChanged handler undoes the yellow highlight that CheckCondition sets on its
        /// box.
        /// </summary>
        private void txtTenMatHang_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtTenMatHang.Background = Brushes.White;
        }

        private void txtGiaMua_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtGiaMua.Background = Brushes.White;
        }

        private void txtGiaBan_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtGiaBan.Background = Brushes.White;
        }

        private void txtThue_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtThue.Background = Brushes.White;
        }

        private void txtThoiGianBH_TextChanged(object sender, TextChangedEventArgs e)
        {
            txtThoiGianBH.Background = Brushes.White;
        }
    }
}
