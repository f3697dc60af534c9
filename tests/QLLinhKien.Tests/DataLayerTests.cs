/*
 * Checks the save and load methods of each business class, and Utility's code generator, searches,
 * password encryption and money formatting. Tests add their own rows with AddItem, Exec or BLL
 * methods, then compare whole rows, so column order and each value's .NET type are part of the
 * check. Dates go in as DateTime.ToString() text in the current culture and are expected back as
 * DateTime values, except where a query formats them as text. The backup tests use a file in the
 * temp folder with a unique name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using QLLinhKien.BLL;
using Xunit;

namespace QLLinhKien.Tests
{
    /// <summary>
    /// The queries and saves of the business classes, and the rules of Utility that they rest on.
    /// </summary>
    public class DataLayerTests : DatabaseTest
    {
        /// <summary>
        /// Culture-formatted text, so every method given Dec14 must parse the current culture's
        /// date format.
        /// </summary>
        private static readonly string Dec14 = new DateTime(2026, 12, 14).ToString();

        [Fact]
        public void Items_are_added_edited_listed_and_deleted()
        {
            MATHANG_BLL mathang = new MATHANG_BLL();
            AddItem("MH001", "Core i5");
            mathang.updateMH("MH001", "MH001", "LOAI002", "RAM 8GB", "NSX002", "300000", "450000", "5", "24", "NUOCSX001");

            DataRow row = mathang.load().Tables[0].Rows[0];
            // load replaces codes with names: LOAI002 reads as RAM, NSX002 as Kingston and
            // NUOCSX001 as Viet Nam. The prices and the 5 come back as doubles, and the warranty
            // 24 as an int.
            Assert.Equal(new object[] { "MH001", "RAM 8GB", "RAM", "Kingston", 300000.0, 450000.0, 5.0, 24, "Viet Nam" }, row.ItemArray);
            // GetTGBH returns the warranty as text, not a number.
            Assert.Equal("24", mathang.GetTGBH("MH001"));

            mathang.deleteMH("MH001");
            Assert.Empty(mathang.load().Tables[0].Rows);
        }

        [Fact]
        public void Goods_received_show_in_the_note_and_raise_the_stock()
        {
            PHIEUNHAP_BLL phieunhap = new PHIEUNHAP_BLL();
            AddItem("MH001", "Core i5");
            AddItem("MH002", "RAM 8GB");
            phieunhap.insertPN("PN001", Dec14, "NV001", "NSX001");
            phieunhap.insertCTPN("PN001", "MH001", "5", "100000", "10");

            DataRow note = phieunhap.loadPN("PN001").Tables[0].Rows[0];
            // The culture text passed to insertPN comes back as a DateTime.
            Assert.Equal(new DateTime(2026, 12, 14), note["Ngày Lập Phiếu"]);
            Assert.Equal("Quan tri vien", note["Tên Nhân Viên"]);
            Assert.Equal("Intel", note["Nhà Sản Xuất"]);
            Assert.Equal(new object[] { "MH001", "Core i5", 5, 100000.0 }, phieunhap.loadHangNhap("PN001").Tables[0].Rows[0].ItemArray);
            Assert.Equal(new DateTime(2026, 12, 14), phieunhap.load().Tables[0].Rows[0]["Ngày Nhập"]);
            // the view's maker and the joined maker's both named TenNSX
            Assert.Equal("Intel", phieunhap.ReportPN("PN001").Tables[0].Rows[0]["TenNSX1"]);

            DataTable stock = Query("select MaMH, SoLuongTon from View_HangTon order by MaMH");
            Assert.Equal(new object[] { "MH001", 5 }, stock.Rows[0].ItemArray);
            // MH002 has never been received, but it still appears with a stock of 0.
            Assert.Equal(new object[] { "MH002", 0 }, stock.Rows[1].ItemArray);
        }

        [Fact]
        public void A_promotion_applies_from_its_first_to_its_last_day()
        {
            KHUYENMAI_BLL khuyenmai = new KHUYENMAI_BLL();
            AddItem("MH001", "Core i5");
            khuyenmai.insertKM("MH001", new DateTime(2026, 12, 1).ToString(), Dec14, 0.15f.ToString());
            khuyenmai.insertKM("MH001", new DateTime(2026, 12, 20).ToString(), new DateTime(2026, 12, 31).ToString(), 0.3f.ToString());

            // loadKM gives the promotions that cover the given day. Dec 14 is the first
            // promotion's last day and Dec 1 its first day, so both match; Dec 15 falls between
            // the two promotions, so no row matches.
            DataTable last = khuyenmai.loadKM("MH001", Dec14);
            // The start date comes back as dd/mm/yyyy text, not a DateTime.
            Assert.Equal("01/12/2026", Assert.Single(last.Rows.Cast<DataRow>())["Khuyến Mãi Từ"]);
            // Compared to 6 places, because the discount starts out as a float's text.
            Assert.Equal(0.15, (double)last.Rows[0]["Giảm Giá"], 6);
            Assert.Single(khuyenmai.loadKM("MH001", new DateTime(2026, 12, 1).ToString()).Rows);
            Assert.Empty(khuyenmai.loadKM("MH001", new DateTime(2026, 12, 15).ToString()).Rows);

            // A promotion is named by its item and both of its dates, so the Dec 20 to Dec 31 one
            // stays.
            khuyenmai.deleteKM("MH001", new DateTime(2026, 12, 1).ToString(), Dec14);
            Assert.Equal("20/12/2026", Assert.Single(khuyenmai.load().Tables[0].Rows.Cast<DataRow>())["Khuyến Mãi Từ"]);
        }

        [Fact]
        public void Repair_slips_are_written_listed_and_deleted_with_their_lines()
        {
            PHIEUSUACHUA_BLL phieusc = new PHIEUSUACHUA_BLL();
            AddItem("MH001", "Core i5");
            Exec("insert into KHACHHANG values ('KH001', 'Nguyen Van A', '123456789', 'Ha Noi', '0901234567')");
            // Unlike insertPN, the employee comes before the date here, and the date is given as
            // yyyy-mm-dd text.
            phieusc.insertPSC("PSC001", "NV001", "2026-12-14", "KH001");
            phieusc.insertCTPSC("PSC001", "MH001", "150000", "Thay quat");
            // updateCTPSC takes the old slip and item codes, then the new ones, then the cost and
            // description.
            phieusc.updateCTPSC("PSC001", "MH001", "PSC001", "MH001", "200000", "Thay quat CPU");

            // Here the date is the third column and the customer the fourth, the reverse of the
            // warranty slip's row.
            Assert.Equal(new object[] { "PSC001", "Quan tri vien", new DateTime(2026, 12, 14), "Nguyen Van A" }, phieusc.load().Tables[0].Rows[0].ItemArray);
            Assert.Equal(new object[] { "Core i5", 200000.0, "Thay quat CPU" }, phieusc.loadTenMH("PSC001").Tables[0].Rows[0].ItemArray);

            phieusc.deletePSC("PSC001");
            Assert.Empty(phieusc.load().Tables[0].Rows);
            // Deleting the slip removes its repair lines as well.
            Assert.Empty(Query("select * from CT_PHIEUSUACHUA").Rows);
        }

        [Fact]
        public void Items_are_browsed_by_name_type_and_price()
        {
            XEMHANG_BLL xemhang = new XEMHANG_BLL();
            Utility util = new Utility();
            AddItem("MH001", "Core i5", "5000000");
            AddItem("MH002", "RAM 8GB", "800000");
            AddItem("MH003", "Core i7", "9000000");
            DataTable all = xemhang.load().Tables[0];

            // The match ignores case: "core" finds Core i5 and Core i7.
            Assert.Equal(new[] { "MH001", "MH003" }, Codes(util.SearchInDataTable(all, "core", "Tên Mặt Hàng")));
            // All three items have a type whose name contains cpu, ignoring case.
            Assert.Equal(3, util.SearchInDataTable(all, "cpu", "Tên Loại").Rows.Count);
            // A minimum of 1000000 keeps 5000000 and 9000000 and drops 800000.
            Assert.Equal(new[] { "MH001", "MH003" }, Codes(util.SearchPaidMin(all, "1000000", "Giá Bán")));
            // A maximum of 5000000 keeps 800000 and 5000000 itself, so the bound is inclusive.
            Assert.Equal(new[] { "MH001", "MH002" }, Codes(util.SearchPaidMax(all, "5000000", "Giá Bán")));
            // SearchTenMH queries the database, and "I7" still finds Core i7.
            Assert.Equal(new[] { "MH003" }, Codes(xemhang.SearchTenMH("I7").Tables[0]));
            Assert.Empty(xemhang.SearchTenMH("khong co").Tables[0].Rows);
        }

        [Fact]
        public void Reports_read_each_view_by_month_and_year()
        {
            Report_BLL rep = new Report_BLL();
            PHIEUXUAT_BLL phieuxuat = new PHIEUXUAT_BLL();
            AddItem("MH001", "Core i5");
            new PHIEUNHAP_BLL().insertPN("PN001", Dec14, "NV001", "NSX001");
            new PHIEUNHAP_BLL().insertCTPN("PN001", "MH001", "5", "100000", "10");
            Exec("insert into KHACHHANG values ('KH001', 'Nguyen Van A', '123456789', 'Ha Noi', '0901234567')");
            phieuxuat.insertPX("PX001", Dec14, "NV001", "KH001");
            // 2 × 200000 = 400000, minus the 10% promotion = 360000, plus 10% VAT = 396000. The
            // November sale below is 200000 + 10% = 220000.
            phieuxuat.insertCTPX("PX001", "MH001", "2", 200000.0.ToString(), 0.1.ToString(), 396000.0.ToString(), "12", 0.1.ToString());
            phieuxuat.insertPX("PX002", new DateTime(2026, 11, 5).ToString(), "NV001", "KH001");
            phieuxuat.insertCTPX("PX002", "MH001", "1", 200000.0.ToString(), "0", 220000.0.ToString(), "12", 0.1.ToString());

            // Month and year are compared as the text '12' and '2026'; only PX001 falls in
            // December.
            DataSet doanhthu = rep.load("select Thang, Nam, MaMH, TenMH, NhaSanXuat, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, MaPX from View_DoanhThu where Nam = '2026' and Thang = '12'", "DoanhThu");
            DataRow sale = Assert.Single(doanhthu.Tables["DoanhThu"].Rows.Cast<DataRow>());
            Assert.Equal("PX001", sale["MaPX"]);
            Assert.Equal(396000.0, (double)sale["ThanhTien"], 3);
            // The two sales give months 11 and 12.
            Assert.Equal(new[] { "11", "12" }, rep.loadfull("select distinct Thang from View_DoanhThu").Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(t => t));

            DataRow banchay = Assert.Single(rep.load("select Thang, Nam, MaMH, TenMH, TenLoai, TenNSX, SoLuongBan from View_HangBanChay where Thang = '11' and Nam = '2026'", "HangBanChay").Tables["HangBanChay"].Rows.Cast<DataRow>());
            // November's one sale, PX002, sold 1 unit.
            Assert.Equal(1, banchay["SoLuongBan"]);
            DataRow nhap = Assert.Single(rep.load("select MaPN, NgayNhap, MaNVNHap, TenNVNhap,NhaSanXuat,MaMH,TenMH, SoLuongNhap, DonGiaNhap, Thue, Thang, Nam from View_HangNhap where Thang = '12' and Nam = '2026'", "HangNhap").Tables["HangNhap"].Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "NV001", "Intel", 5 }, new[] { nhap["MaNVNHap"], nhap["NhaSanXuat"], nhap["SoLuongNhap"] });
            // The only receipt is dated December, so November has none.
            Assert.Empty(rep.load("select MaPN from View_HangNhap where Thang = '11' and Nam = '2026'", "HangNhap").Tables[0].Rows);
            // 5 received, minus 2 and 1 sold, leaves 2.
            Assert.Equal(2, rep.load("select MaMH, TenMH, TenLoai, TenNSX, SoLuongTon from View_HangTon", "HangTon").Tables["HangTon"].Rows[0]["SoLuongTon"]);
            Assert.Equal("Intel", rep.load("select TenNV, MaPN, NgayNhap, TenNSX, SoLuongNhap, DonGiaNhap, Thue, MaMH, TenMH  from View_PhieuNhap where MaPN = 'PN001' ", "PhieuNhap").Tables["PhieuNhap"].Rows[0]["TenNSX"]);
            Assert.Equal("Nguyen Van A", rep.load("select TenNV, MaPX, NgayXuat, MaMH, TenMH, TenKH, SoLuongXuat, DonGiaXuat, Thue, TGBaoHanh, ThanhTien, KhuyenMai  from View_PhieuXuat where MaPX = 'PX002' ", "PhieuXuat").Tables["PhieuXuat"].Rows[0]["TenKH"]);
        }

        [Fact]
        public void A_restore_brings_back_the_database_as_it_was_backed_up()
        {
            // A new GUID in the name keeps each run's backup file separate.
            string file = Path.Combine(Path.GetTempPath(), "qllinhkien-" + Guid.NewGuid() + ".bak");
            MATHANG_BLL mathang = new MATHANG_BLL();
            AddItem("MH001", "Core i5");
            new Backup_Restore().backup(file);
            // The item is deleted after the backup, so only the restore can bring it back.
            mathang.deleteMH("MH001");

            new Backup_Restore().restore(file);
            Assert.Equal("Core i5", mathang.load().Tables[0].Rows[0]["Tên Mặt Hàng"]);
            File.Delete(file);
        }

        [Fact]
        public void A_failed_restore_leaves_the_program_able_to_save()
        {
            string missing = Path.Combine(Path.GetTempPath(), "qllinhkien-" + Guid.NewGuid() + ".bak");
            // Any exception type passes; the path was never created, so the restore has to fail.
            Assert.ThrowsAny<Exception>(() => new Backup_Restore().restore(missing));

            new KHACHHANG_BLL().insertKH("KH001", "Nguyen Van A", "123456789", "Ha Noi", "0901234567");
            Assert.Single(new KHACHHANG_BLL().load().Tables[0].Rows);
        }

        [Fact]
        public void GenerateCode_follows_the_highest_code_of_the_column()
        {
            Utility util = new Utility();
            // MH001 for an empty table; after MH009 comes MH010, so the number after the prefix
            // goes up by one and keeps three digits.
            Assert.Equal("MH001", util.GenerateCode("MATHANG", "MaMH"));
            AddItem("MH009", "Core i5");
            Assert.Equal("MH010", util.GenerateCode("MATHANG", "MaMH"));
            // NV002 and NUOCSX002 follow NV001 and NUOCSX001, which exist before the test.
            Assert.Equal("NV002", util.GenerateCode("NHANVIEN", "MANV"));
            Assert.Equal("NUOCSX002", util.GenerateCode("NUOCSX", "MaNuocSX"));
        }

        [Fact]
        public void GetIndex_quotes_the_codes_whose_column_contains_the_key()
        {
            Utility util = new Utility();
            // The key is matched without regard to case against column 1, and each matching code
            // comes back in single quotes. "a" matches two type names, and no match gives an empty
            // result.
            Assert.Equal(new[] { "'NSX001'" }, util.GetIndex("INTEL", "NHASANXUAT", 1));
            Assert.Equal(new[] { "'LOAI002'", "'LOAI003'" }, util.GetIndex("a", "LOAIHANG", 1));
            Assert.Empty(util.GetIndex("khong co", "LOAIHANG", 1));
        }

        [Fact]
        public void Encrypt_and_money_formats()
        {
            Utility util = new Utility();
            // The expected digest is fixed, and the admin row below stores the same value, so
            // changing Encrypt would stop stored passwords from matching.
            Assert.Equal("21232f297a57a5a743894a0e4a801fc3", util.Encrypt("admin"));
            // the first sign-in, as MainWindow checks it
            Assert.Equal(new QUANTRI_BLL().loadTK("admin").Tables[0].Rows[0]["MatKhau"], util.Encrypt("admin"));
            // RoundedMoney rounds to whole units and groups thousands with commas: 209000.4 gives
            // 209,000 and 1234567.6 gives 1,234,568. RemoveComma takes the grouping back out.
            Assert.Equal("209,000", util.RoundedMoney(209000.4.ToString()));
            Assert.Equal("1,234,568", util.RoundedMoney(1234567.6.ToString()));
            Assert.Equal("1234568", util.RemoveComma("1,234,568"));
        }

        /// <summary>
        /// The first column of each row as text, sorted, so the comparisons do not depend on row
        /// order.
        /// </summary>
        private static string[] Codes(DataTable table) => table.Rows.Cast<DataRow>().Select(r => r[0].ToString()).OrderBy(c => c).ToArray();
    }
}
