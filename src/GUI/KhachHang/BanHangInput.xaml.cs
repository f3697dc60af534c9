/*
 * Builds one customer sale in a window. The left grid lists sellable items from
 * MATHANG_BLL.loadTenMH, and btnAdd_Click asks for a quantity through the SoLuong dialog, then
 * copies the item into the cart grid dtgAddMatHang. Totals are recomputed from the cart each time
 * it or the sale date changes, using the ThueVAT rate and each item's discount for that date.
 * Saving checks the date, a non-empty cart and stock levels in that order. It then writes one
 * PHIEUXUAT header and one detail row per cart line, and can open the invoice window.
 */
using System.Windows;
using System.Windows.Controls;
using QLLinhKien.BLL;
using System.Data;
using System;

namespace QLLinhKien.GUI.KhachHang
{
    /// <summary>
    /// Interaction logic for BanHangInput.xaml
    /// </summary>
    public partial class BanHangInput : Window
    {
        #region Constructor
        private BLL.PHIEUXUAT_BLL phieuxuat = new BLL.PHIEUXUAT_BLL();
        private BLL.MATHANG_BLL mathang = new BLL.MATHANG_BLL();
        private BLL.QUYDINH_BLL quydinh = new BLL.QUYDINH_BLL();
        private BLL.KHUYENMAI_BLL khuyenmai = new BLL.KHUYENMAI_BLL();
        private BLL.Utility util = new BLL.Utility();
        private string makh;
        /// <summary>
        /// Taken from Variable.strMaNV when the window is constructed, not when the sale is saved.
        /// </summary>
        private string manv;
        /// <summary>
        /// Written only by SetValue, which the SoLuong dialog calls through its MyGetData delegate
        /// before ShowDialog returns. It holds the quantity as text.
        /// </summary>
        private string slban;
        public BanHangInput(string makh)
        {
            this.manv = Variable.strMaNV;
            this.makh = makh;
            InitializeComponent();
        }
        #endregion
        #region  Hàm tự tạo
        #region Kiểm tra mặt hàng đã có trong data grid
        /// <summary>
        /// Scans every row, matching the code against column 0 after trimming. Rows that are not
        /// DataRowView are skipped.
        /// </summary>
        private bool CheckDataGrid(String code, DataGrid dg)
        {
            bool flag = false;
            for (int i = 0; i < dg.Items.Count; i++)
            {
                DataRowView r = dg.Items[i] as DataRowView;
                if (r != null && code == r.Row[0].ToString().Trim())
                {
                    flag = true;
                }
            }
            return flag;
        }
        #endregion
        #region Nhận số lượng từ hộp thoại Số Lượng
        private void SetValue(string value)
        {
           slban = value;
        }
        #endregion
        #region Tính tiền cần thanh toán

        /// <summary>
        /// Each cart row contributes quantity × price × (ThueVAT + 1), minus that amount times the
        /// item's discount. For example, 2 × 100000 with ThueVAT 0.1 gives 220000, and a 0.05
        /// discount leaves 209000.
        /// </summary>
        public double GetSumOfPaid()
        {
            double thanhtien = 0;
            double cal = 0;
            DataTable table = ConvertDataGrid(this.dtgAddMatHang);
            foreach (DataRow row in table.Rows)
            {
                // The VAT rate is read from the first row of loadQuyDinh's first table, once for
                // every cart row.
                cal = (Int32.Parse(row["Số Lượng"].ToString()) * double.Parse(row["Giá Bán"].ToString()))*((float.Parse(quydinh.loadQuyDinh().Tables[0].Rows[0]["ThueVAT"].ToString()))+1);
                thanhtien += cal - (cal * GetSaleOff(row["Mã Mặt Hàng"].ToString()));
            }
            return thanhtien;
        }

        /// <summary>
        /// Looks up the discount for the item on the date picked in dtpNgayBan, or on today's date
        /// when none is picked. It uses the first row's "Giảm Giá" value as a fraction and returns
        /// 0 when no discount row is found.
        /// </summary>
        public double GetSaleOff(string mamh)
        {
            double khuyenmai = 0;
            DataTable tableKM;
            String giatriKM;
            if (dtpNgayBan.SelectedDate != null)
            {
                tableKM = this.khuyenmai.loadKM(mamh, dtpNgayBan.SelectedDate.ToString());
                if (tableKM.Rows.Count > 0)
                {
                    giatriKM = tableKM.Rows[0]["Giảm Giá"].ToString();
                    khuyenmai = double.Parse(giatriKM);
                }
            }
            else
            {
                tableKM = this.khuyenmai.loadKM(mamh, DateTime.Today.ToShortDateString());
                if (tableKM.Rows.Count > 0)
                {
                    giatriKM = tableKM.Rows[0]["Giảm Giá"].ToString();
                    khuyenmai = double.Parse(giatriKM);
                }
            }
            return khuyenmai;
        }

        /// <summary>
        /// Sums only the discounted part of each row: for the 220000 row with a 0.05 discount that
        /// is 11000. Added to GetSumOfPaid, this gives the pre-discount total with VAT.
        /// </summary>
        public double GetSumSaleOff()
        {
            double khuyenmai = 0;
            double cal = 0;
            DataTable table = ConvertDataGrid(this.dtgAddMatHang);
            foreach (DataRow row in table.Rows)
            {
                cal = (Int32.Parse(row["Số Lượng"].ToString()) * double.Parse(row["Giá Bán"].ToString()))*((float.Parse(quydinh.loadQuyDinh().Tables[0].Rows[0]["ThueVAT"].ToString()))+1);
                khuyenmai += cal * GetSaleOff(row["Mã Mặt Hàng"].ToString());
            }
            return khuyenmai;
        }
        #endregion
        #region Chuyển Datasource DATA GRID thành DATA TABLE

        /// <summary>
        /// Copies the grid's rows into a new table by position (code, name, quantity, price), so
        /// the totals and checks work on plain strings and never touch the grid's own source table.
        /// </summary>
        private DataTable ConvertDataGrid(DataGrid dg)
        {
            DataTable table = new DataTable();
            table.Columns.Add("Mã Mặt Hàng");
            table.Columns.Add("Tên Mặt Hàng");
            table.Columns.Add("Số Lượng");
            table.Columns.Add("Giá Bán");
            for (int i = 0; i < dg.Items.Count; i++)
            {
                DataRowView r = dg.Items[i] as DataRowView;
                if (r != null)
                {
                    DataRow row = table.NewRow();
                    row["Mã Mặt Hàng"] = r.Row[0].ToString();
                    row["Tên Mặt Hàng"] = r.Row[1].ToString();
                    row["Số Lượng"] = r.Row[2].ToString();
                    row["Giá Bán"] = r.Row[3].ToString();
                    table.Rows.Add(row);
                }
            }
            return table;
        }
        #endregion
        #region Kiểm tra số lượng xuất vượt quá giới hạn
        /// <summary>
        /// Stops at the first cart row whose quantity exceeds PHIEUXUAT_BLL.GetSLTon for that item.
        /// It shows that item's name and stock and returns true, so later rows are not checked.
        /// </summary>
        private bool CheckCondition()
        {
            bool flag = false;
            DataTable table = ConvertDataGrid(this.dtgAddMatHang);
            foreach (DataRow row in table.Rows)
            {
                if (phieuxuat.GetSLTon(row["Mã Mặt Hàng"].ToString()) < Int32.Parse(row["Số Lượng"].ToString()))
                {
                    flag = true;
                    string str2 = phieuxuat.GetSLTon(row["Mã Mặt Hàng"].ToString()).ToString();
                    string str1 = row["Tên Mặt Hàng"].ToString();
                    MessageBox.Show("Số lượng xuất vượt quá số lượng trong kho. \nHiện tại mặt hàng " + str1 + " chỉ còn " + str2 + " sản phầm");
                    return flag;
                }
            }
            return flag;
        }
        #endregion
        #endregion
        #region Xử lý sự kiện
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The item grid's columns come straight from loadTenMH, so index 2 here is the selling
            // price.
            this.dtgMatHang.ItemsSource = this.mathang.loadTenMH().Tables[0].DefaultView;
            this.lblThanhTien.Content = "0 Đồng";
            this.lblGiam.Content = "0 Đồng";
        }

        //Thêm vào từ danh sách mặt hàng có thể bán bên trái sang bảng danh sách cần bán 
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            String matmh = "";
            if (this.dtgMatHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn mặt hàng cần thêm vào danh sách bán", "Thông Báo");
                this.dtgMatHang.Background = System.Windows.Media.Brushes.Yellow;
            }
            else
            {
                // Hooking SetValue to the dialog is what fills slban. A dialog closed with false
                // leaves the cart unchanged.
                SoLuong sl = new SoLuong();
                sl.MyGetData = new SoLuong.GetData(this.SetValue);
                bool? dialog = sl.ShowDialog();
                if (dialog.HasValue && dialog.Value == false)
                    return;
                // With no row selected as a DataRowView, matmh stays empty, so the existing-item
                // branch is skipped.
                DataRowView r = this.dtgMatHang.SelectedItem as DataRowView;
                if (r != null)
                    matmh = r.Row[0].ToString().Trim();
                // Three cases follow: the item is already in the cart, so its quantity grows; the
                // cart is empty, so a new four-column table is built; or the cart has other items,
                // so a row is appended to a copy of it.
                if (CheckDataGrid(matmh, this.dtgAddMatHang))
                {
                    DataTable table = ConvertDataGrid(this.dtgAddMatHang);
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        if (r != null && table.Rows[i]["Mã Mặt Hàng"].ToString().Trim() == (r.Row[0].ToString().Trim()))
                        {
                            int SoLuong = Int32.Parse(table.Rows[i]["Số Lượng"].ToString());
                            // Both values go through Int32.Parse, so a non-numeric quantity throws
                            // here. Adding 3 to an existing 2 gives 5.
                            SoLuong = SoLuong + Int32.Parse(slban);
                            table.Rows[i]["Số Lượng"] = SoLuong.ToString();
                        }
                    }
                    // Clearing ItemsSource first makes the grid rebind to the rebuilt table even
                    // though its columns are unchanged.
                    dtgAddMatHang.ItemsSource = null;
                    dtgAddMatHang.ItemsSource = table.DefaultView;
                    dtgAddMatHang.Background = System.Windows.Media.Brushes.White;
                    this.lblThanhTien.Content  = util.RoundedMoney(this.GetSumOfPaid().ToString().Trim()) + " Đồng ";
                    this.lblGiam.Content = util.RoundedMoney(this.GetSumSaleOff().ToString().Trim()) + " Đồng ";
                }
                else if (this.dtgAddMatHang.Items.Count == 0)
                {
                    DataTable table = new DataTable();
                    table.Columns.Add("Mã Mặt Hàng");
                    table.Columns.Add("Tên Mặt Hàng");
                    table.Columns.Add("Số Lượng");
                    table.Columns.Add("Giá Bán");
                    DataRow row;
                    row = table.NewRow();
                    if (r != null)
                    {
                        row["Mã Mặt Hàng"] = r.Row[0].ToString();
                        row["Tên Mặt Hàng"] = r.Row[1].ToString();
                        row["Số Lượng"] = slban;
                        // The price comes from column 2 of the item grid, but the cart keeps it in
                        // column 3.
                        row["Giá Bán"] = r.Row[2].ToString();
                    }
                    table.Rows.Add(row);
                    dtgAddMatHang.ItemsSource = table.DefaultView;
                    dtgAddMatHang.Background = System.Windows.Media.Brushes.White;
                    this.lblThanhTien.Content = util.RoundedMoney(this.GetSumOfPaid().ToString().Trim()) + " Đồng ";
                    this.lblGiam.Content = util.RoundedMoney(this.GetSumSaleOff().ToString().Trim()) + " Đồng ";
                }
                else
                {
                    DataTable table = ConvertDataGrid(this.dtgAddMatHang);
                    DataRow row;
                    row = table.NewRow();
                    if (r != null)
                    {
                        row["Mã Mặt Hàng"] = r.Row[0].ToString();
                        row["Tên Mặt Hàng"] = r.Row[1].ToString();
                        row["Số Lượng"] = slban;
                        row["Giá Bán"] = r.Row[2].ToString();
                    }
                    table.Rows.Add(row);
                    this.dtgAddMatHang.ItemsSource = table.DefaultView;
                    this.dtgAddMatHang.Background = System.Windows.Media.Brushes.White;
                    this.lblThanhTien.Content = util.RoundedMoney(this.GetSumOfPaid().ToString().Trim()) + " Đồng ";
                    this.lblGiam.Content = util.RoundedMoney(this.GetSumSaleOff().ToString().Trim()) + " Đồng ";
                }
            }
        }

        //Xóa bỏ màt hàng ra khỏi danh sách cần bán
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.dtgAddMatHang.SelectedItems.Count == 0)
                MessageBox.Show("Chưa chọn mặt hàng cần bỏ khỏi danh sách bán", "Thông Báo");
            else
            {
                DataRowView r = this.dtgAddMatHang.SelectedItem as DataRowView;
                if (r != null)
                {
                    // Deleting through the DataRowView removes the row from the view the grid
                    // shows, so the totals recomputed next leave it out.
                    r.Delete();
                    this.lblThanhTien.Content = util.RoundedMoney(this.GetSumOfPaid().ToString().Trim()) + " Đồng ";
                    this.lblGiam.Content = util.RoundedMoney(this.GetSumSaleOff().ToString().Trim()) + " Đồng ";
                }
            }
        }
        //Lưu vào phiếu xuất
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            String mapx = "";
            // Checks run in order: a missing date highlights the date picker, an empty cart
            // highlights the cart, and a stock shortfall stops the save after CheckCondition's
            // message.
            if (this.dtpNgayBan.SelectedDate == null)
            {
                MessageBox.Show("Chưa chọn ngày bán", "Thông Báo");
                this.dtpNgayBan.Background = System.Windows.Media.Brushes.Yellow;
            }
            else if (this.dtgAddMatHang.Items.Count == 0)
            {
                MessageBox.Show("Chưa chọn mặt hàng cần bán", "Thông Báo");
                this.dtgAddMatHang.Background = System.Windows.Media.Brushes.Yellow;
            }
            else
            {
                if (this.CheckCondition())
                    return;
                String string1, string2;
                // The header row is inserted before any detail rows, because every detail row
                // refers to this new code.
                mapx = util.GenerateCode("PHIEUXUAT", "MaPX");
                phieuxuat.insertPX(mapx, this.dtpNgayBan.SelectedDate.ToString(), this.manv, this.makh);
                for (int i = 0; i < this.dtgAddMatHang.Items.Count; i++)
                {
                    DataRowView r = this.dtgAddMatHang.Items[i] as DataRowView;
                    if (r != null)
                    {
                        string mamh, soluong, dongia;
                        string tgbaohanh, thueVAT;
                        DataTable tableKM;
                        mamh = r.Row[0].ToString();
                        soluong = r.Row[2].ToString();
                        dongia = r.Row[3].ToString();
                        tgbaohanh = this.mathang.GetTGBH(mamh).Trim();
                        // The VAT rate and the discount value are read again and stored with each
                        // detail row, so the saved sale keeps the rates that applied on the chosen
                        // date.
                        thueVAT = this.quydinh.loadQuyDinh().Tables[0].Rows[0]["ThueVAT"].ToString();
                        tableKM = this.khuyenmai.loadKM(mamh, this.dtpNgayBan.SelectedDate.ToString());
                        if (tableKM.Rows.Count > 0)
                        {
                            string1 = tableKM.Rows[0]["Giảm Giá"].ToString();
                            // The fifth argument is the discount, or "0" when none applies. The
                            // sixth is GetSumOfPaid for the whole cart, so every detail row
                            // carries the same total.
                            phieuxuat.insertCTPX(mapx, mamh, soluong, dongia, string1, GetSumOfPaid().ToString(), tgbaohanh, thueVAT);
                        }
                        else
                        {
                            string2 = "0";
                            phieuxuat.insertCTPX(mapx, mamh, soluong, dongia, string2, GetSumOfPaid().ToString(), tgbaohanh, thueVAT);
                        }
                    }
                }
                // The invoice window opens modally, so this window closes only after that dialog
                // is dismissed.
                if (this.ckbHoaDon.IsChecked == true)
                {
                    HoaDonXuat hdx = new HoaDonXuat(mapx);
                    hdx.ShowDialog();
                }
                this.Close();
            }
        }

        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //Tìm kiếm tên mặt hàng
        private void txtTKMatHang_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The full item list is reloaded on every keystroke. It is filtered by name only when
            // the box is not blank, so clearing the box restores every item.
            DataTable table = this.mathang.loadTenMH().Tables[0];
            if (txtTKMatHang.Text.Trim() != "")
                table = util.SearchInDataTable(table, txtTKMatHang.Text, "Tên Mặt Hàng");
            dtgMatHang.ItemsSource = table.DefaultView;
        }
        #endregion

        /// <summary>
        /// Discounts depend on the sale date, so changing the date recomputes both totals. It also
        /// clears the yellow highlight that btnLuu_Click sets.
        /// </summary>
        private void dtpNgayBan_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dtpNgayBan.Background = System.Windows.Media.Brushes.White;
            lblThanhTien.Content = util.RoundedMoney(this.GetSumOfPaid().ToString().Trim()) + " Đồng ";
            lblGiam.Content = util.RoundedMoney(this.GetSumSaleOff().ToString().Trim()) + " Đồng ";
        }

        /// <summary>
        /// Clears the yellow highlight that btnAdd_Click sets when nothing was selected.
        /// </summary>
        private void dtgMatHang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dtgMatHang.Background = System.Windows.Media.Brushes.White;
        }
    }
}
