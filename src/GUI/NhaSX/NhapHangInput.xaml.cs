/*
 * Builds a purchase receipt for one manufacturer. The upper grid lists that manufacturer's items,
 * filled on load and refiltered by the name box. Adding an item opens the SoLuong dialog, whose
 * callback SetValue stores the quantity in slnhap. The item is then appended to the lower grid, or
 * added to the quantity of a row with the same code, and the total is recomputed. Saving inserts
 * the receipt header, then one detail per lower-grid row under the same generated code, optionally
 * shows the invoice window, and closes.
 */
using QLLinhKien.BLL;
using QLLinhKien.DAL;
using QLLinhKien.GUI.KhachHang;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace QLLinhKien.GUI.NhaSX
{
    /// <summary>
    /// Interaction logic for NhapHangInput.xaml
    /// </summary>
    public partial class NhapHangInput : Window
    {
        /// <summary>
        /// Employee code copied from Variable.strMaNV when the window is built, not when saving.
        /// </summary>
        String manv;
        String mansx;
        /// <summary>
        /// Quantity last returned by the SoLuong dialog, as text; written only by SetValue and read
        /// by btnAdd_Click just after the dialog closes.
        /// </summary>
        String slnhap;
             
        MATHANG_BLL mathang = new MATHANG_BLL();
        NHASANXUAT_BLL nhasanxuat = new NHASANXUAT_BLL();
        PHIEUNHAP_BLL phieunhap = new PHIEUNHAP_BLL();
        QUYDINH_BLL quydinh = new QUYDINH_BLL();

        Utility util = new Utility();
        public NhapHangInput(String mansx)
        {
            this.mansx = mansx;
            manv = Variable.strMaNV;
            InitializeComponent();
        }
        /// <summary>
        /// Handed to the dialog as its GetData callback so the entered quantity reaches this
        /// window.
        /// </summary>
        private void SetValue(String value)
        {
            slnhap = value;
        }
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            if (dtpNgayNhap.SelectedDate == null)
            {
                MessageBox.Show("Chưa chọn ngày nhập hàng", "Thông Báo");
            }
            else if (dtgAddMatHang.Items.Count == 0)
            {
                MessageBox.Show("Chưa chọn mặt hàng nhập", "Thông Báo");
            }
            else
            {
                // One code is generated before any insert so the header and all of its detail rows
                // share it.
                String mapn = util.GenerateCode("PHIEUNHAP", "MaPN");
                // The header is written before the details, which refer to its code.
                phieunhap.insertPN(mapn, dtpNgayNhap.SelectedDate.ToString(), manv, mansx);
                for (int i = 0; i < dtgAddMatHang.Items.Count; i++)
                {
                    // Items that are not DataRowView, such as a DataGrid new-item placeholder, are
                    // skipped.
                    DataRowView row = dtgAddMatHang.Items[i] as DataRowView;
                    if (row != null)
                    {
                        // Positions follow the lower grid's column order: 0 code, 2 quantity, 3
                        // price, 4 tax; the name at 1 is not saved.
                        String mamh = row.Row[0].ToString();
                        String soluong = row.Row[2].ToString();
                        String gianhap = row.Row[3].ToString();
                        String thue = row.Row[4].ToString();
                        phieunhap.insertCTPN(mapn, mamh, soluong, gianhap, thue);
                    }
                }

                // IsChecked is a nullable bool, so the indeterminate state counts as unchecked.
                if (ckbXuatHoaDon.IsChecked == true)
                {
                    HoaDonNhap hoadon = new HoaDonNhap(mapn);
                    hoadon.ShowDialog();
                }
                this.Close();
            }


        }

        private void txtTenMH_TextChanged(object sender, TextChangedEventArgs e)
        {
            // With an empty or blank search box, this manufacturer's full list from loadTenMH_NSX
            // is shown unfiltered.
            DataTable dt = mathang.loadTenMH_NSX(mansx).Tables[0];
            if (txtTenMH.Text.Trim() != "")
            {
                dt = util.SearchInDataTable(dt, txtTenMH.Text, "Tên Mặt Hàng");
            }
            dtgMatHang.ItemsSource = dt.DefaultView;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            String mamh="";
            if (dtgMatHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn mặt hàng cần nhập", "Thông Báo");
            }
            else
            {
                SoLuong sl = new SoLuong();
                sl.MyGetData = new SoLuong.GetData(SetValue);
                // Only a false dialog result cancels the add.
                if (sl.ShowDialog() == false)
                {
                    return;
                }

                // With several rows selected, SelectedItem is the first one selected, so only that
                // item is added.
                DataRowView row = dtgMatHang.SelectedItem as DataRowView;
                if (row != null)
                {
                    mamh = row.Row[0].ToString().Trim();
                }
               
                // An item already in the lower grid is merged into its existing row rather than
                // added twice.
                if (CheckDataGrid(mamh, dtgAddMatHang) == true)
                {
                    DataTable dth = ConvertDataGrid(dtgAddMatHang);
                    for (int i = 0; i < dth.Rows.Count; i++)
                    {
                        if (row != null)
                        {
                            if (dth.Rows[i]["Mã Mặt Hàng"].ToString().Trim() == row.Row[0].ToString().Trim())
                            {
                                // Example: a row holding 3 plus a dialog entry of 2 becomes "5";
                                // both values go through int.Parse, which throws on non-integer
                                // text.
                                int sum = int.Parse(dth.Rows[i]["Số Lượng"].ToString()) + int.Parse(slnhap);
                                dth.Rows[i]["Số Lượng"] = sum.ToString();
                            }
                        }
                    }
                    dtgAddMatHang.ItemsSource = null;
                    dtgAddMatHang.ItemsSource = dth.DefaultView;
                    lblThanhTien.Content = util.RoundedMoney(GetSumOfPaid().ToString().Trim()) + " Đồng ";
                }


                else
                {
                    // An empty lower grid has no table to copy, so a new one with the same five
                    // columns is created.
                    if (dtgAddMatHang.Items.Count == 0)
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add("Mã Mặt Hàng");
                        dt.Columns.Add("Tên Mặt Hàng");
                        dt.Columns.Add("Số Lượng");
                        dt.Columns.Add("Giá Mua");
                        dt.Columns.Add("Thuế");
                        DataRow dr = dt.NewRow();
                        if (row != null)
                        {
                            dr["Mã Mặt Hàng"] = row.Row[0].ToString();
                            dr["Tên Mặt Hàng"] = row.Row[1].ToString();
                            dr["Số Lượng"] = slnhap;
                            // In the upper grid's rows, index 2 is the price and 3 the tax, one
                            // place earlier than in the lower grid, which has a quantity column at
                            // 2.
                            dr["Giá Mua"] = row.Row[2].ToString();
                            dr["Thuế"] = row.Row[3].ToString();
                        }
                        dt.Rows.Add(dr);
                        dtgAddMatHang.ItemsSource = dt.DefaultView;
                        lblThanhTien.Content = util.RoundedMoney(GetSumOfPaid().ToString().Trim()) + " Đồng "; 
                    }
                    else
                    {
                        DataTable dt = ConvertDataGrid(dtgAddMatHang);
                        DataRow dr = dt.NewRow();
                        if (row != null)
                        {
                            dr["Mã Mặt Hàng"] = row.Row[0].ToString();
                            dr["Tên Mặt Hàng"] = row.Row[1].ToString();
                            dr["Số Lượng"] = slnhap;
                            dr["Giá Mua"] = row.Row[2].ToString();
                            dr["Thuế"] = row.Row[3].ToString();
                        }
                        dt.Rows.Add(dr);
                        dtgAddMatHang.ItemsSource = dt.DefaultView;
                        lblThanhTien.Content = util.RoundedMoney(GetSumOfPaid().ToString().Trim()) + " Đồng ";
                    }
                    
                }
            }
        }
        /// <summary>
        /// Returns true when any row's trimmed first column equals the code; the caller trims the
        /// code too, so padding does not split one item into two rows.
        /// </summary>
        private Boolean CheckDataGrid(String code, DataGrid dg)
        {
            Boolean sam = false;
            for (int i = 0; i < dg.Items.Count; i++)
            {
                DataRowView row = dg.Items[i] as DataRowView;
                if (row != null)
                {
                    if (code == row.Row[0].ToString().Trim())
                    {
                        sam = true;
                    }
                }
            }
            return sam;
        }
        /// <summary>
        /// Adds quantity times purchase price for each lower-grid row; tax is not included.
        /// Example: rows 2 × 150000 and 1 × 50000 give 350000.
        /// </summary>
        public Double GetSumOfPaid()
        {
            Double Sum = 0;

            DataTable dt = ConvertDataGrid(dtgAddMatHang);
            foreach (DataRow dr in dt.Rows)
                {
                    Sum = Sum + int.Parse(dr["Số Lượng"].ToString()) * double.Parse(dr["Giá Mua"].ToString());
                }

            return Sum;
        }
        /// <summary>
        /// Copies the rows the grid currently shows into a new table; every column is string-typed,
        /// so callers parse the numbers themselves.
        /// </summary>
        private DataTable ConvertDataGrid(DataGrid dg)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Mã Mặt Hàng");
            dt.Columns.Add("Tên Mặt Hàng");
            dt.Columns.Add("Số Lượng");
            dt.Columns.Add("Giá Mua");
            dt.Columns.Add("Thuế");

            for (int i = 0; i < dg.Items.Count; i++)
            {
                DataRowView row = dg.Items[i] as DataRowView;
                if (row != null)
                {
                    DataRow dr = dt.NewRow();
                    dr["Mã Mặt Hàng"] = row.Row[0].ToString();
                    dr["Tên Mặt Hàng"] =row.Row[1].ToString();
                    dr["Số Lượng"] = row.Row[2].ToString();
                    dr["Giá Mua"] = row.Row[3].ToString();
                    dr["Thuế"] = row.Row[4].ToString();
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Initial unfiltered list; txtTenMH_TextChanged reloads it from the data layer on
            // every keystroke.
            dtgMatHang.ItemsSource = mathang.loadTenMH_NSX(mansx).Tables[0].DefaultView;
            lblThanhTien.Content = "0 Đồng";
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dtgAddMatHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Hãy chọn mặt hàng cần bỏ khỏi danh sách bán", "Thông Báo");
            }
            else
            {
                DataRowView row = dtgAddMatHang.SelectedItem as DataRowView;
                if (row != null)
                {
                    // Deleting through the view removes the row from the grid's items, so the
                    // total recomputed next no longer counts it.
                    row.Delete();
                    lblThanhTien.Content = GetSumOfPaid().ToString()+ " Đồng ";
                }
            }
        }
    }
}
