/*
 * Builds a promotion: the user picks a start date, an end date and a list of products, each with
 * its own discount, and one promotion record is saved per product. Window_Loaded fills dtgMatHang
 * with products. btnAdd_Click asks the GiamGia dialog for a discount, which arrives through
 * SetValue into giamgia, then appends the selected product to dtgAddMatHang unless its code is
 * already listed. The chosen list exists only in the DataTable behind dtgAddMatHang, which
 * ConvertDataGrid rebuilds on each later add. On save, CheckCondition validates the input, each
 * listed row is inserted through KHUYENMAI_BLL, and the caller's grid is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Data;
using System.Text.RegularExpressions;
using QLLinhKien.DAL;
using QLLinhKien.BLL;

namespace QLLinhKien.GUI.KhuyenMai
{
    /// <summary>
    /// Interaction logic for KhuyenMaiInput.xaml
    /// </summary>
    public partial class KhuyenMaiInput : Window
    {
        public static KhuyenMaiInput Instance;
        private KHUYENMAI_BLL khuyenmai = new KHUYENMAI_BLL();
        private MATHANG_BLL mathang = new MATHANG_BLL();
        private Utility util = new Utility();
        private DataGrid dgKhuyenMai;
        private bool updateClick = false;
        private string strCode;
        private string strDateStart;
        private string strDateEnd;
        /// <summary>
        /// Holds the last discount received from the GiamGia dialog. btnAdd_Click copies it into
        /// the new row, so the dialog must have set it before that row is built.
        /// </summary>
        private string giamgia;

        /// <summary>
        /// Hàm xử lý ô giảm giá
        /// </summary>
        private void SetValue(string value)
        {
            // Handed to GiamGia as its MyGetData delegate, which is the only way the dialog's
            // discount text reaches this window.
            this.giamgia = value;
        }
        /// <summary>
        /// Hàm xử lý kiểm tra dữ liệu
        /// </summary>
        private bool CheckCondition()
        {
            // True means rejected. The checks run in this order: start date set, start not before
            // today, end date set, end not before start, at least one product listed. The first
            // failure is reported and highlighted. For example, start and end both today pass
            // because equal dates are allowed, while a start of yesterday fails.
            bool result = false;
            string patternDobule = "^((\\d+)\\.)?(\\d+)$"; //số nguyên không âm thực
            Regex regexDouble = new Regex(patternDobule);
            if (dpNgayBatDau.SelectedDate == null)
            {
                result = true;
                MessageBox.Show("Chưa nhập ngày bắt đầu", "Thông Báo");
                this.dpNgayBatDau.Background = Brushes.Yellow;
                this.dpNgayBatDau.Focus();
                return result;
            }
            else if (dpNgayBatDau.SelectedDate < DateTime.Today)
            {
                result = true;
                MessageBox.Show("Ngày bắt đầu phải sau hoặc là ngày hôm này", "Thông Báo");
                this.dpNgayBatDau.Background = Brushes.Yellow;
                this.dpNgayBatDau.Focus();
                return result;
            }
            else if (dpNgayKetThuc.SelectedDate == null)
            {
                result = true;
                MessageBox.Show("Chưa nhập ngày kết thúc", "Thông Báo");
                this.dpNgayKetThuc.Background = Brushes.Yellow;
                this.dpNgayKetThuc.Focus();
                return result;
            }
            else if (dpNgayKetThuc.SelectedDate < dpNgayBatDau.SelectedDate)
            {
                result = true;
                MessageBox.Show("Ngày kết thúc phải sau ngày bắt đầu", "Thông Báo");
                this.dpNgayKetThuc.Background = Brushes.Yellow;
                this.dpNgayKetThuc.Focus();
                return result;
            }
            else if (dtgAddMatHang.Items.Count == 0)
            {
                result = true;
                MessageBox.Show("Chưa nhập mặt hàng khuyến mãi", "Thông Báo");
                this.dtgAddMatHang.Background = Brushes.Yellow;
                this.dtgAddMatHang.Focus();
                return result;
            }
            return result;
        }

        //##CONSTRUCTOR
        public KhuyenMaiInput(DataGrid dgKhuyenMai, bool updateClick, string strCode, string strDateStart, string strDateEnd)
        {
            this.dgKhuyenMai = dgKhuyenMai;
            this.updateClick = updateClick;
            this.strCode = strCode;
            this.strDateStart = strDateStart;
            this.strDateEnd = strDateEnd;
            InitializeComponent();
        }

        /// <summary>
        /// Hàm xử chuyển đổi DataGrid sang DataTable
        /// </summary>
        /// <param name="dg"></param>
        private DataTable ConvertDataGrid(DataGrid dg)
        {
            // Copies the rows shown in the grid into a new table with the same three columns, so a
            // row can be appended and the table rebound. Items that are not DataRowView are
            // skipped. Values are read by position 0 to 2 as strings, so the grid's source must
            // keep code, name and discount in that order.
            DataTable dt = new DataTable();
            dt.Columns.Add("Mã Mặt Hàng");
            dt.Columns.Add("Tên Mặt Hàng");
            dt.Columns.Add("Giảm Giá");
            for (int i = 0; i < dg.Items.Count; i++)
            {
                DataRowView dr = dg.Items[i] as DataRowView;
                if (dr != null)
                {
                    DataRow nRow = dt.NewRow();
                    nRow["Mã Mặt Hàng"] = dr.Row[0].ToString();
                    nRow["Tên Mặt Hàng"] = dr.Row[1].ToString();
                    nRow["Giảm Giá"] = dr.Row[2].ToString();
                    dt.Rows.Add(nRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// Hàm xử lý cho cửa sổ thêm giảm giá Load
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // btnAdd_Click reads column 0 of these rows as the product code and column 1 as the
            // name.
            this.dtgMatHang.ItemsSource = mathang.loadTenMH().Tables[0].DefaultView;
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button thêm mặt hàng khuyến mãi
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the product grid stays yellow until its selection changes.
            if (dtgMatHang.SelectedItems.Count == 0)
            {
                MessageBox.Show("Chưa chọn mặt hàng cần thêm vào danh sách khuyến mãi", "Thông Báo");
                this.dtgMatHang.Background = Brushes.Yellow;
                return;
            }
            else
            {
                DataRowView dr = dtgMatHang.SelectedItem as DataRowView;
                GiamGia window = new GiamGia();
                window.MyGetData = new GiamGia.GetData(SetValue);
                // A false dialog result, meaning the dialog was cancelled, returns without adding
                // anything. Any other result goes on and uses whatever giamgia currently holds.
                if (window.ShowDialog() != null && window.DialogResult == false)
                {
                    return;
                }
                else
                {
                    // The first product creates the backing table; later ones go through
                    // ConvertDataGrid. Either way the grid is bound to a fresh DataView.
                    if (dtgAddMatHang.Items.Count == 0)
                    {
                        DataTable dt = new DataTable();
                        dt.Columns.Add("Mã Mặt Hàng");
                        dt.Columns.Add("Tên Mặt Hàng");
                        dt.Columns.Add("Giảm Giá");
                        DataRow nRow = dt.NewRow();
                        if (dr != null)
                        {
                            nRow["Mã Mặt Hàng"] = dr.Row[0].ToString();
                            nRow["Tên Mặt Hàng"] = dr.Row[1].ToString();
                            nRow["Giảm Giá"] = this.giamgia.ToString();
                        }
                        dt.Rows.Add(nRow);
                        this.dtgAddMatHang.ItemsSource = dt.DefaultView;
                    }
                    else
                    {
                        DataTable d = ConvertDataGrid(this.dtgAddMatHang);
                        // Duplicates are found by product code. If SearchInDataTable finds a row
                        // with the same "Mã Mặt Hàng", the product is not added again and the
                        // discount just entered is not applied.
                        if (util.SearchInDataTable(d, dr.Row[0].ToString(), "Mã Mặt Hàng").Rows.Count == 0)
                        {
                            DataRow nRow = d.NewRow();
                            if (dr != null)
                            {
                                nRow["Mã Mặt Hàng"] = dr.Row[0].ToString();
                                nRow["Tên Mặt Hàng"] = dr.Row[1].ToString();
                                nRow["Giảm Giá"] = this.giamgia.ToString();
                            }
                            d.Rows.Add(nRow);
                            this.dtgAddMatHang.ItemsSource = d.DefaultView;
                        }
                        else
                        {
                            MessageBox.Show("Mặt hàng trên đã có trong danh sách khuyến mãi", "Thông Báo");
                        }
                    }
                }  
            }           
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button xóa mặt hàng khuyến mãi
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The selected rows are copied into a list first because deleting a row changes
            // SelectedItems while it is being walked. Delete on a DataRowView takes the row out of
            // the view, so it leaves the grid and is left out of later ConvertDataGrid copies.
            List<DataRowView> rows = dtgAddMatHang.SelectedItems.OfType<DataRowView>().ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                DataRowView dr = rows[i];
                if (dr != null)
                {
                    dr.Delete();
                }
            }
        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Lưu
        /// </summary>
        private void btnLuu_Click(object sender, RoutedEventArgs e)
        {
            string ma;
            if (CheckCondition() == true)
            {
                return;
            }
            else
            {
                ma = "";
                // Makes one insertKM call per listed product, each with the same start and end
                // dates. SelectedDate.ToString() formats the date with the current culture,
                // including the time part.
                for (int i = 0; i < dtgAddMatHang.Items.Count; i++)
                {
                    DataRowView dr = dtgAddMatHang.Items[i] as DataRowView;
                    if (dr != null)
                    {
                        ma = dr.Row[0].ToString();
                        string giamg = dr.Row[2].ToString();
                        this.khuyenmai.insertKM(ma, dpNgayBatDau.SelectedDate.ToString(), dpNgayKetThuc.SelectedDate.ToString(), giamg);
                    }
                }
                // Rebinds the caller's grid to the full promotion list so the new rows show.
                this.dgKhuyenMai.ItemsSource = khuyenmai.load().Tables[0].DefaultView;
                Close();
            }

        }

        /// <summary>
        /// Hàm xử lý sự kiện nhấn button Hủy
        /// </summary>
        private void btnHuy_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Hàm xử lý sự kiện ngày kết thúc thay đổi
        /// </summary>
        private void dpNgayKetThuc_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clears the yellow highlight that CheckCondition sets; the start date and product
            // grid handlers do the same for their controls.
            this.dpNgayKetThuc.Background = Brushes.White;
        }

        /// <summary>
        /// Hàm xử lý sự kiện ngày bắt đầu thay đổi
        /// </summary>
        private void dpNgayBatDau_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dpNgayBatDau.Background = Brushes.White;
        }

        /// <summary>
        /// Hàm xử lý sự kiện chọn trong DataGrid Mặt hàng
        /// </summary>
        private void dtgMatHang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dtgMatHang.Background = Brushes.White;
        }
    }
}
