/*
 * Runs each business class through a whole workflow, from insert or update to load or delete,
 * against the database that DatabaseTest provides, and checks what the load methods give back.
 * Each test adds its own rows with BLL methods or the base class's AddItem and Exec, then reads
 * them back through the BLL or Query. Whole rows are compared, so column order and each value's
 * .NET type are checked as well as the values. Expected results also depend on rows the tests
 * never insert, such as position CV001, employee NV001 named Quan tri vien, and a rules row with
 * VAT 0.1.
 */
using System;
using System.Data;
using System.Linq;
using QLLinhKien.BLL;
using Xunit;

namespace QLLinhKien.Tests
{
    /// <summary>
    /// What the screens do through the business classes, called in the order the screens call them.
    /// </summary>
    public class BusinessTests : DatabaseTest
    {
        [Fact]
        public void Customers_are_added_edited_and_deleted()
        {
            KHACHHANG_BLL khbll = new KHACHHANG_BLL();
            // The assertion below expects this call to give KH001, so no customer may exist before
            // the test.
            string ma = new Utility().GenerateCode("KHACHHANG", "MAKH");
            khbll.insertKH(ma, "Nguyen Van A", "123456789", "Ha Noi", "0901234567");
            // KhachHangInput passes the phone before the address
            khbll.updateKH(ma, ma, "Nguyen Van B", "987654321", "0912345678", "Da Nang");

            // updateKH takes the phone before the address, but the row still reads back in
            // insertKH's order: ID number, then address (Da Nang), then phone.
            Assert.Equal(new object[] { "KH001", "Nguyen Van B", "987654321", "Da Nang", "0912345678" }, khbll.load().Tables[0].Rows[0].ItemArray);
            khbll.deleteKH(ma);
            // An empty table after one delete confirms that this customer was the only one.
            Assert.Empty(khbll.load().Tables[0].Rows);
        }

        [Fact]
        public void Staff_are_added_edited_and_listed_with_their_position()
        {
            NHANVIEN_BLL nhanvien = new NHANVIEN_BLL();
            // CV002 is created first so that updateNV below has an existing position to move NV002
            // to.
            new CHUCVU_BLL().insertCV("CV002", "Ban hang", "1.5", "NV");
            nhanvien.insertNV("NV002", "Tran Thi C", "111222333", "Hue", "0900000000", "CV001");
            nhanvien.updateNV("NV002", "NV002", "Tran Thi D", "111222333", "Hue", "0911111111", "CV002");

            // load lists every employee, so the row is picked by its code; its last column is the
            // name of position CV002, Ban hang, as inserted above.
            DataRow row = nhanvien.load().Tables[0].Select("[Mã Nhân Viên] = 'NV002'").Single();
            Assert.Equal(new object[] { "NV002", "Tran Thi D", "111222333", "Hue", "0911111111", "CV002", "Ban hang" }, row.ItemArray);
        }

        [Fact]
        public void A_position_is_deleted_only_when_nobody_holds_it()
        {
            CHUCVU_BLL chucvu = new CHUCVU_BLL();
            chucvu.insertCV("CV002", "Ban hang", "1.5", "NV");
            chucvu.updateCV("CV002", "CV002", "Thu ngan", "2.5", "QL");
            // Rows[1] expects the new position to come after the one already there; the
            // multiplier, passed as the text "2.5", reads back as the double 2.5.
            Assert.Equal(new object[] { "CV002", "Thu ngan", 2.5, "QL" }, chucvu.load().Tables[0].Rows[1].ItemArray);
            // Column 1 of loadQuyen's row is the power code that updateCV set.
            Assert.Equal("QL", chucvu.loadQuyen("CV002").Tables[0].Rows[0][1]);

            NHANVIEN_BLL nhanvien = new NHANVIEN_BLL();
            nhanvien.insertNV("NV002", "Tran Thi C", "111222333", "Hue", "0900000000", "CV002");
            // While NV002 holds CV002, deleteCV must report false and delete nothing, which the
            // count of 2 confirms.
            Assert.False(chucvu.deleteCV("CV002"));
            Assert.Equal(2, chucvu.load().Tables[0].Rows.Count);

            // as NhanVienInput moves the employee to another position
            nhanvien.updateNV("NV002", "NV002", "Tran Thi C", "111222333", "Hue", "0900000000", "CV001");
            Assert.True(chucvu.deleteCV("CV002"));
            Assert.Equal(1, chucvu.load().Tables[0].Rows.Count);
        }

        [Fact]
        public void Accounts_keep_encrypted_passwords_and_their_power()
        {
            QUANTRI_BLL quantri = new QUANTRI_BLL();
            Utility util = new Utility();
            new NHANVIEN_BLL().insertNV("NV002", "Tran Thi C", "111222333", "Hue", "0900000000", "CV001");
            // insertQT stores whatever it is given, so the caller encrypts the password first.
            quantri.insertQT("thungan", util.Encrypt("matkhau1"), "NV002", "NV");
            Assert.Equal("NV", quantri.getPower("thungan").Tables[0].Rows[0]["KHQuyền"]);
            Assert.Equal(new object[] { "thungan", "NV002", "Tran Thi C" }, quantri.load().Tables[0].Select("[Tài Khoản] = 'thungan'").Single().ItemArray);

            // changePassword takes plain text, and the stored value must equal Encrypt of it, so
            // the method has to encrypt it itself.
            quantri.changePassword("thungan", "moi12345");
            DataRow account = quantri.loadTK("thungan").Tables[0].Rows[0];
            Assert.Equal(util.Encrypt("moi12345"), account["MatKhau"]);
            Assert.Equal("NV002", account["MaNV"]);

            // updateQT can rename an account: afterwards the old name has no row and the new name
            // has power QL.
            quantri.updateQT("thungan", "banhang", util.Encrypt("khac1234"), "NV002", "QL");
            Assert.Empty(quantri.loadTK("thungan").Tables[0].Rows);
            Assert.Equal("QL", quantri.getPower("banhang").Tables[0].Rows[0]["KHQuyền"]);

            quantri.deleteQT("banhang");
            Assert.Empty(quantri.loadTK("banhang").Tables[0].Rows);
        }

        [Fact]
        public void A_sale_is_recorded_and_lowers_the_stock()
        {
            PHIEUXUAT_BLL phieuxuat = new PHIEUXUAT_BLL();
            AddItem("MH001", "Core i5");
            new PHIEUNHAP_BLL().insertPN("PN001", new DateTime(2026, 12, 1).ToString(), "NV001", "NSX001");
            new PHIEUNHAP_BLL().insertCTPN("PN001", "MH001", "5", "100000", "10");
            // The only receipt so far is 5 units of MH001, so the stock is 5.
            Assert.Equal(5, phieuxuat.GetSLTon("MH001"));
            new KHACHHANG_BLL().insertKH("KH001", "Nguyen Van A", "123456789", "Ha Noi", "0901234567");

            // as BanHangInput saves 2 x 200000 with VAT 0.1 and no promotion
            string vat = new QUYDINH_BLL().loadQuyDinh().Tables[0].Rows[0]["ThueVAT"].ToString();
            phieuxuat.insertPX("PX001", new DateTime(2026, 12, 14).ToString(), "NV001", "KH001");
            // The total 440000 is 2 × 200000 = 400000 plus 10% VAT. Both View_PhieuXuat and the
            // PHIEUXUAT table must report that sum.
            phieuxuat.insertCTPX("PX001", "MH001", "2", 200000.0.ToString(), "0", 440000.0.ToString(), new MATHANG_BLL().GetTGBH("MH001"), vat);

            Assert.Equal(new object[] { "PX001", "Quan tri vien", "Nguyen Van A", new DateTime(2026, 12, 14) }, phieuxuat.loadPX("PX001").Tables[0].Rows[0].ItemArray);
            Assert.Equal(new object[] { "MH001", "Core i5", 2, 200000.0 }, phieuxuat.loadHangXuat("PX001").Tables[0].Rows[0].ItemArray);
            Assert.Equal("PX001", phieuxuat.load().Tables[0].Rows[0][0]);
            // The view's total is compared to one decimal place because it is read as a double;
            // the table's value must match exactly.
            Assert.Equal(440000.0, (double)Query("select ThanhTien from View_PhieuXuat where MaPX = 'PX001'").Rows[0][0], 1);
            Assert.Equal(440000.0, Query("select ThanhTien from PHIEUXUAT").Rows[0][0]);
            // 5 received minus 2 sold leaves 3.
            Assert.Equal(3, phieuxuat.GetSLTon("MH001"));
        }

        [Fact]
        public void Warranty_slips_are_listed_with_their_items_and_deleted()
        {
            PHIEUBAOHANH_BLL phieubh = new PHIEUBAOHANH_BLL();
            AddItem("MH001", "Core i5");
            Exec("insert into KHACHHANG values ('KH001', 'Nguyen Van A', '123456789', 'Ha Noi', '0901234567')");
            // The date is written as yyyy-mm-dd text and must come back from load as a DateTime.
            Exec("insert into PHIEUBAOHANH values ('PBH001', 'NV001', 'KH001', '2026-12-14')");
            Exec("insert into CT_PHIEUBAOHANH values ('PBH001', 'MH001', 'Loi quat')");

            Assert.Equal(new object[] { "PBH001", "Quan tri vien", "Nguyen Van A", new DateTime(2026, 12, 14) }, phieubh.load().Tables[0].Rows[0].ItemArray);
            Assert.Equal(new object[] { "Core i5", "Loi quat" }, phieubh.loadTenMH("PBH001").Tables[0].Rows[0].ItemArray);

            phieubh.deletePBH("PBH001");
            Assert.Empty(phieubh.load().Tables[0].Rows);
            // Deleting the slip must also leave none of its item lines.
            Assert.Empty(Query("select * from CT_PHIEUBAOHANH").Rows);
        }

        [Fact]
        public void Countries_of_origin_are_picked_from_the_country_list()
        {
            NUOCSX_BLL nuocsx = new NUOCSX_BLL();
            // The name passed to insertNUOCSX below is taken from this country list.
            Assert.Contains("Trung Quoc", new NUOC_BLL().load().Tables[0].Rows.Cast<DataRow>().Select(r => r["TenNuoc"]));
            string ma = new Utility().GenerateCode("NUOCSX", "MaNuocSX");
            nuocsx.insertNUOCSX(ma, "Trung Quoc");
            nuocsx.updateNUOCSX(ma, ma, "Dai Loan");

            // NUOCSX002 because the existing NUOCSX001 comes first, as Rows[0].
            Assert.Equal(new object[] { "NUOCSX002", "Dai Loan" }, nuocsx.load().Tables[0].Rows[1].ItemArray);
        }

        [Fact]
        public void The_rules_row_holds_VAT_as_a_fraction()
        {
            // VAT is 0.1, not 10, so callers multiply by it directly.
            Assert.Equal(0.1, new QUYDINH_BLL().loadQuyDinh().Tables[0].Rows[0]["ThueVAT"]);
        }

        [Fact]
        public void Powers_list_for_accounts_leaves_out_admin()
        {
            QUYEN_BLL quyen = new QUYEN_BLL();
            DataTable forAccounts = quyen.load().Tables[0];
            // load leaves out AD, but listQuyen, whose column name has a space (KH Quyền),
            // includes it; sorting removes any dependence on row order.
            Assert.Equal(new[] { "NV", "QL" }, forAccounts.Rows.Cast<DataRow>().Select(r => r["KHQuyền"].ToString()).OrderBy(c => c));
            Assert.Contains("AD", quyen.listQuyen().Tables[0].Rows.Cast<DataRow>().Select(r => r["KH Quyền"].ToString()));
        }
    }
}
