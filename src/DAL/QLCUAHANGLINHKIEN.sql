-- Cơ sở dữ liệu QLCUAHANGLINHKIEN: bảng, view, stored procedure và dữ liệu ban đầu.
-- Chạy trong database QLCUAHANGLINHKIEN: sqlcmd -S .\SQLEXPRESS -d QLCUAHANGLINHKIEN -i src\DAL\QLCUAHANGLINHKIEN.sql
-- Các batch cách nhau bởi dòng GO.

-- #region Bảng
create table QUYEN (KHQuyen varchar(10) primary key, LoaiQuyen nvarchar(50))
GO
create table CHUCVU (MaCV varchar(10) primary key, TenCV nvarchar(50), HeSoLuong float, KHQuyen varchar(10) references QUYEN(KHQuyen))
GO
create table NHANVIEN (MaNV varchar(10) primary key, TenNV nvarchar(100), CMND varchar(20), DiaChi nvarchar(200), DienThoai varchar(20), MaCV varchar(10) references CHUCVU(MaCV))
GO
create table QUANTRI (TaiKhoan varchar(50) primary key, MatKhau varchar(50), MaNV varchar(10) references NHANVIEN(MaNV), KHQuyen varchar(10) references QUYEN(KHQuyen))
GO
create table QUYDINH (ThueVAT float)
GO
create table KHACHHANG (MaKH varchar(10) primary key, TenKH nvarchar(100), CMND varchar(20), DiaChi nvarchar(200), DienThoai varchar(20))
GO
create table LOAIHANG (MaLoai varchar(10) primary key, TenLoai nvarchar(100))
GO
create table NHASANXUAT (MaNSX varchar(10) primary key, TenNSX nvarchar(100))
GO
create table NUOC (MaNuoc varchar(10) primary key, TenNuoc nvarchar(100))
GO
create table NUOCSX (MaNuocSX varchar(10) primary key, TenNuocSX nvarchar(100))
GO
-- TenMH là cột 1: Utility.GetIndex(key, "MATHANG", 1) tìm theo tên
create table MATHANG (MaMH varchar(10) primary key, TenMH nvarchar(100), MaLoai varchar(10) references LOAIHANG(MaLoai), MaNSX varchar(10) references NHASANXUAT(MaNSX), GiaMua float, GiaBan float, Thue float, TGBaoHanh int, MaNuocSX varchar(10) references NUOCSX(MaNuocSX))
GO
create table PHIEUNHAP (MaPN varchar(10) primary key, NgayNhap datetime, MaNV varchar(10) references NHANVIEN(MaNV), MaNSX varchar(10) references NHASANXUAT(MaNSX))
GO
create table CT_PHIEUNHAP (MaPN varchar(10) references PHIEUNHAP(MaPN), MaMH varchar(10) references MATHANG(MaMH), SoLuongNhap int, DonGiaNhap float, Thue float, primary key (MaPN, MaMH))
GO
create table PHIEUXUAT (MaPX varchar(10) primary key, NgayXuat datetime, MaNV varchar(10) references NHANVIEN(MaNV), MaKH varchar(10) references KHACHHANG(MaKH), ThanhTien float)
GO
create table CT_PHIEUXUAT (MaPX varchar(10) references PHIEUXUAT(MaPX), MaMH varchar(10) references MATHANG(MaMH), SoLuongXuat int, DonGiaXuat float, KhuyenMai float, TGBaoHanh int, Thue float, primary key (MaPX, MaMH))
GO
create table KHUYENMAI (MaMH varchar(10) references MATHANG(MaMH), NgayBatDau datetime, NgayKetThuc datetime, GiamGia float, primary key (MaMH, NgayBatDau, NgayKetThuc))
GO
create table PHIEUBAOHANH (MaPBH varchar(10) primary key, MaNV varchar(10) references NHANVIEN(MaNV), MaKH varchar(10) references KHACHHANG(MaKH), NgayBaoHanh datetime)
GO
create table CT_PHIEUBAOHANH (MaPBH varchar(10) references PHIEUBAOHANH(MaPBH), MaMH varchar(10) references MATHANG(MaMH), GhiChu nvarchar(200), primary key (MaPBH, MaMH))
GO
create table PHIEUSUACHUA (MaPSC varchar(10) primary key, MaNV varchar(10) references NHANVIEN(MaNV), NgayLapPhieu datetime, MaKH varchar(10) references KHACHHANG(MaKH))
GO
create table CT_PHIEUSUACHUA (MaPSC varchar(10) references PHIEUSUACHUA(MaPSC), MaMH varchar(10) references MATHANG(MaMH), DonGia float, GhiChu nvarchar(200), primary key (MaPSC, MaMH))
GO
-- #endregion

-- #region View
create view View_PhieuNhap as
select PHIEUNHAP.MaPN, PHIEUNHAP.NgayNhap, NHANVIEN.TenNV, NHASANXUAT.TenNSX, CT_PHIEUNHAP.MaMH, MATHANG.TenMH, CT_PHIEUNHAP.SoLuongNhap, CT_PHIEUNHAP.DonGiaNhap, CT_PHIEUNHAP.Thue
from PHIEUNHAP, CT_PHIEUNHAP, NHANVIEN, NHASANXUAT, MATHANG
where PHIEUNHAP.MaPN = CT_PHIEUNHAP.MaPN and PHIEUNHAP.MaNV = NHANVIEN.MaNV and PHIEUNHAP.MaNSX = NHASANXUAT.MaNSX and CT_PHIEUNHAP.MaMH = MATHANG.MaMH
GO
-- Thành tiền một dòng: số lượng x đơn giá x (1 + thuế) x (1 - khuyến mãi), như BanHangInput.GetSumOfPaid
create view View_PhieuXuat as
select PHIEUXUAT.MaPX, PHIEUXUAT.NgayXuat, NHANVIEN.TenNV, KHACHHANG.TenKH, CT_PHIEUXUAT.MaMH, MATHANG.TenMH, CT_PHIEUXUAT.SoLuongXuat, CT_PHIEUXUAT.DonGiaXuat, CT_PHIEUXUAT.Thue, CT_PHIEUXUAT.TGBaoHanh, CT_PHIEUXUAT.KhuyenMai,
CT_PHIEUXUAT.SoLuongXuat * CT_PHIEUXUAT.DonGiaXuat * (1 + CT_PHIEUXUAT.Thue) * (1 - CT_PHIEUXUAT.KhuyenMai) as ThanhTien
from PHIEUXUAT, CT_PHIEUXUAT, NHANVIEN, KHACHHANG, MATHANG
where PHIEUXUAT.MaPX = CT_PHIEUXUAT.MaPX and PHIEUXUAT.MaNV = NHANVIEN.MaNV and PHIEUXUAT.MaKH = KHACHHANG.MaKH and CT_PHIEUXUAT.MaMH = MATHANG.MaMH
GO
create view View_DoanhThu as
select month(PHIEUXUAT.NgayXuat) as Thang, year(PHIEUXUAT.NgayXuat) as Nam, CT_PHIEUXUAT.MaMH, MATHANG.TenMH, NHASANXUAT.TenNSX as NhaSanXuat, CT_PHIEUXUAT.SoLuongXuat, CT_PHIEUXUAT.DonGiaXuat, CT_PHIEUXUAT.Thue, CT_PHIEUXUAT.TGBaoHanh,
CT_PHIEUXUAT.SoLuongXuat * CT_PHIEUXUAT.DonGiaXuat * (1 + CT_PHIEUXUAT.Thue) * (1 - CT_PHIEUXUAT.KhuyenMai) as ThanhTien, CT_PHIEUXUAT.MaPX
from PHIEUXUAT, CT_PHIEUXUAT, MATHANG, NHASANXUAT
where PHIEUXUAT.MaPX = CT_PHIEUXUAT.MaPX and CT_PHIEUXUAT.MaMH = MATHANG.MaMH and MATHANG.MaNSX = NHASANXUAT.MaNSX
GO
create view View_HangBanChay as
select month(PHIEUXUAT.NgayXuat) as Thang, year(PHIEUXUAT.NgayXuat) as Nam, MATHANG.MaMH, MATHANG.TenMH, LOAIHANG.TenLoai, NHASANXUAT.TenNSX, sum(CT_PHIEUXUAT.SoLuongXuat) as SoLuongBan
from PHIEUXUAT, CT_PHIEUXUAT, MATHANG, LOAIHANG, NHASANXUAT
where PHIEUXUAT.MaPX = CT_PHIEUXUAT.MaPX and CT_PHIEUXUAT.MaMH = MATHANG.MaMH and MATHANG.MaLoai = LOAIHANG.MaLoai and MATHANG.MaNSX = NHASANXUAT.MaNSX
group by month(PHIEUXUAT.NgayXuat), year(PHIEUXUAT.NgayXuat), MATHANG.MaMH, MATHANG.TenMH, LOAIHANG.TenLoai, NHASANXUAT.TenNSX
GO
create view View_HangNhap as
select PHIEUNHAP.MaPN, PHIEUNHAP.NgayNhap, NHANVIEN.MaNV as MaNVNhap, NHANVIEN.TenNV as TenNVNhap, NHASANXUAT.TenNSX as NhaSanXuat, CT_PHIEUNHAP.MaMH, MATHANG.TenMH, CT_PHIEUNHAP.SoLuongNhap, CT_PHIEUNHAP.DonGiaNhap, CT_PHIEUNHAP.Thue,
month(PHIEUNHAP.NgayNhap) as Thang, year(PHIEUNHAP.NgayNhap) as Nam
from PHIEUNHAP, CT_PHIEUNHAP, NHANVIEN, NHASANXUAT, MATHANG
where PHIEUNHAP.MaPN = CT_PHIEUNHAP.MaPN and PHIEUNHAP.MaNV = NHANVIEN.MaNV and PHIEUNHAP.MaNSX = NHASANXUAT.MaNSX and CT_PHIEUNHAP.MaMH = MATHANG.MaMH
GO
-- Số lượng tồn: số lượng nhập trừ số lượng xuất, 0 khi chưa nhập chưa xuất
create view View_HangTon as
select MATHANG.MaMH, MATHANG.TenMH, LOAIHANG.TenLoai, NHASANXUAT.TenNSX,
coalesce((select sum(SoLuongNhap) from CT_PHIEUNHAP where CT_PHIEUNHAP.MaMH = MATHANG.MaMH), 0) - coalesce((select sum(SoLuongXuat) from CT_PHIEUXUAT where CT_PHIEUXUAT.MaMH = MATHANG.MaMH), 0) as SoLuongTon
from MATHANG, LOAIHANG, NHASANXUAT
where MATHANG.MaLoai = LOAIHANG.MaLoai and MATHANG.MaNSX = NHASANXUAT.MaNSX
GO
-- #endregion

-- #region Stored procedure: mặt hàng, phiếu nhập, khuyến mãi, phiếu sửa chữa
create procedure insertMH @mamh varchar(10), @maloai varchar(10), @tenmh nvarchar(100), @mansx varchar(10), @giamua float, @giaban float, @thue float, @tgbaohanh int, @manuocsx varchar(10) as
insert into MATHANG (MaMH, MaLoai, TenMH, MaNSX, GiaMua, GiaBan, Thue, TGBaoHanh, MaNuocSX) values (@mamh, @maloai, @tenmh, @mansx, @giamua, @giaban, @thue, @tgbaohanh, @manuocsx)
GO
create procedure updateMH @mamh_prev varchar(10), @mamh varchar(10), @maloai varchar(10), @tenmh nvarchar(100), @mansx varchar(10), @giamua float, @giaban float, @thue float, @tgbaohanh int, @manuocsx varchar(10) as
update MATHANG set MaMH = @mamh, MaLoai = @maloai, TenMH = @tenmh, MaNSX = @mansx, GiaMua = @giamua, GiaBan = @giaban, Thue = @thue, TGBaoHanh = @tgbaohanh, MaNuocSX = @manuocsx where MaMH = @mamh_prev
GO
create procedure deleteMH @mamh varchar(10) as
delete from MATHANG where MaMH = @mamh
GO
create procedure insertPN @mapn varchar(10), @ngaynhap datetime, @manv varchar(10), @mansx varchar(10) as
insert into PHIEUNHAP (MaPN, NgayNhap, MaNV, MaNSX) values (@mapn, @ngaynhap, @manv, @mansx)
GO
create procedure updatePN @mapn_prev varchar(10), @mapn varchar(10), @ngaynhap datetime, @manv varchar(10), @mansx varchar(10) as
update PHIEUNHAP set MaPN = @mapn, NgayNhap = @ngaynhap, MaNV = @manv, MaNSX = @mansx where MaPN = @mapn_prev
GO
create procedure deletePN @mapn varchar(10) as
delete from CT_PHIEUNHAP where MaPN = @mapn;
delete from PHIEUNHAP where MaPN = @mapn
GO
create procedure insertCTPN @mapn varchar(10), @mamh varchar(10), @soluongnhap int, @dongianhap float, @thue float as
insert into CT_PHIEUNHAP (MaPN, MaMH, SoLuongNhap, DonGiaNhap, Thue) values (@mapn, @mamh, @soluongnhap, @dongianhap, @thue)
GO
create procedure updateCTPN @mapn_prev varchar(10), @mamh_prev varchar(10), @mapn varchar(10), @mamh varchar(10), @soluongnhap int, @dongianhap float, @thue float as
update CT_PHIEUNHAP set MaPN = @mapn, MaMH = @mamh, SoLuongNhap = @soluongnhap, DonGiaNhap = @dongianhap, Thue = @thue where MaPN = @mapn_prev and MaMH = @mamh_prev
GO
create procedure deleteCTPN @mapn varchar(10), @mamh varchar(10) as
delete from CT_PHIEUNHAP where MaPN = @mapn and MaMH = @mamh
GO
create procedure insertKM @mamh varchar(10), @ngaybatdau datetime, @ngayketthuc datetime, @giamgia float as
insert into KHUYENMAI (MaMH, NgayBatDau, NgayKetThuc, GiamGia) values (@mamh, @ngaybatdau, @ngayketthuc, @giamgia)
GO
create procedure updateKM @mamh_prev varchar(10), @ngaybatdau_prev datetime, @ngayketthuc_prev datetime, @mamh varchar(10), @ngaybatdau datetime, @ngayketthuc datetime, @giamgia float as
update KHUYENMAI set MaMH = @mamh, NgayBatDau = @ngaybatdau, NgayKetThuc = @ngayketthuc, GiamGia = @giamgia where MaMH = @mamh_prev and NgayBatDau = @ngaybatdau_prev and NgayKetThuc = @ngayketthuc_prev
GO
create procedure deleteKM @mamh varchar(10), @ngaybatdau datetime, @ngayketthuc datetime as
delete from KHUYENMAI where MaMH = @mamh and NgayBatDau = @ngaybatdau and NgayKetThuc = @ngayketthuc
GO
create procedure insertPSC @mapsc varchar(10), @manv varchar(10), @ngaylapphieu datetime, @makh varchar(10) as
insert into PHIEUSUACHUA (MaPSC, MaNV, NgayLapPhieu, MaKH) values (@mapsc, @manv, @ngaylapphieu, @makh)
GO
create procedure updatePSC @mapsc_prev varchar(10), @mapsc varchar(10), @manv varchar(10), @ngaylapphieu datetime, @makh varchar(10) as
update PHIEUSUACHUA set MaPSC = @mapsc, MaNV = @manv, NgayLapPhieu = @ngaylapphieu, MaKH = @makh where MaPSC = @mapsc_prev
GO
create procedure deletePSC @mapsc varchar(10) as
delete from CT_PHIEUSUACHUA where MaPSC = @mapsc;
delete from PHIEUSUACHUA where MaPSC = @mapsc
GO
create procedure insertCTPSC @mapsc varchar(10), @mamh varchar(10), @dongia float, @ghichu nvarchar(200) as
insert into CT_PHIEUSUACHUA (MaPSC, MaMH, DonGia, GhiChu) values (@mapsc, @mamh, @dongia, @ghichu)
GO
create procedure updateCTPSC @mapsc_prev varchar(10), @mamh_prev varchar(10), @mapsc varchar(10), @mamh varchar(10), @dongia float, @ghichu nvarchar(200) as
update CT_PHIEUSUACHUA set MaPSC = @mapsc, MaMH = @mamh, DonGia = @dongia, GhiChu = @ghichu where MaPSC = @mapsc_prev and MaMH = @mamh_prev
GO
create procedure deleteCTPSC @mapsc varchar(10), @mamh varchar(10) as
delete from CT_PHIEUSUACHUA where MaPSC = @mapsc and MaMH = @mamh
GO
-- #endregion

-- #region Stored procedure: nước sản xuất, khách hàng, nhân viên, chức vụ, tài khoản, phiếu xuất, phiếu bảo hành
create procedure insertNUOCSX @manuocsx varchar(10), @tennuocsx nvarchar(100) as
insert into NUOCSX (MaNuocSX, TenNuocSX) values (@manuocsx, @tennuocsx)
GO
create procedure updateNUOCSX @manuocsx_prev varchar(10), @manuocsx varchar(10), @tennuocsx nvarchar(100) as
update NUOCSX set MaNuocSX = @manuocsx, TenNuocSX = @tennuocsx where MaNuocSX = @manuocsx_prev
GO
create procedure insertKH @makh varchar(10), @tenkh nvarchar(100), @cmnd varchar(20), @diachi nvarchar(200), @dienthoai varchar(20) as
insert into KHACHHANG (MaKH, TenKH, CMND, DiaChi, DienThoai) values (@makh, @tenkh, @cmnd, @diachi, @dienthoai)
GO
create procedure updateKH @makh_prev varchar(10), @makh varchar(10), @tenkh nvarchar(100), @cmnd varchar(20), @dienthoai varchar(20), @diachi nvarchar(200) as
update KHACHHANG set MaKH = @makh, TenKH = @tenkh, CMND = @cmnd, DienThoai = @dienthoai, DiaChi = @diachi where MaKH = @makh_prev
GO
create procedure deleteKH @makh varchar(10) as
delete from KHACHHANG where MaKH = @makh
GO
create procedure insertNV @manv varchar(10), @tennv nvarchar(100), @cmnd varchar(20), @diachi nvarchar(200), @dienthoai varchar(20), @macv varchar(10) as
insert into NHANVIEN (MaNV, TenNV, CMND, DiaChi, DienThoai, MaCV) values (@manv, @tennv, @cmnd, @diachi, @dienthoai, @macv)
GO
create procedure updateNV @manv_prev varchar(10), @manv varchar(10), @tennv nvarchar(100), @cmnd varchar(20), @diachi nvarchar(200), @dienthoai varchar(20), @macv varchar(10) as
update NHANVIEN set MaNV = @manv, TenNV = @tennv, CMND = @cmnd, DiaChi = @diachi, DienThoai = @dienthoai, MaCV = @macv where MaNV = @manv_prev
GO
create procedure insertCV @macv varchar(10), @tencv nvarchar(50), @hesoluong float, @khquyen varchar(10) as
insert into CHUCVU (MaCV, TenCV, HeSoLuong, KHQuyen) values (@macv, @tencv, @hesoluong, @khquyen)
GO
create procedure updateCV @macv_prev varchar(10), @macv varchar(10), @tencv nvarchar(50), @hesoluong float, @khquyen varchar(10) as
update CHUCVU set MaCV = @macv, TenCV = @tencv, HeSoLuong = @hesoluong, KHQuyen = @khquyen where MaCV = @macv_prev
GO
create procedure deleteCV @macv varchar(10) as
delete from CHUCVU where MaCV = @macv
GO
create procedure insertQT @taikhoan varchar(50), @matkhau varchar(50), @manv varchar(10), @khquyen varchar(10) as
insert into QUANTRI (TaiKhoan, MatKhau, MaNV, KHQuyen) values (@taikhoan, @matkhau, @manv, @khquyen)
GO
create procedure updateQT @taikhoan_prev varchar(50), @taikhoan varchar(50), @matkhau varchar(50), @manv varchar(10), @khquyen varchar(10) as
update QUANTRI set TaiKhoan = @taikhoan, MatKhau = @matkhau, MaNV = @manv, KHQuyen = @khquyen where TaiKhoan = @taikhoan_prev
GO
create procedure changePassword @taikhoan varchar(50), @matkhau varchar(50) as
update QUANTRI set MatKhau = @matkhau where TaiKhoan = @taikhoan
GO
create procedure deleteQT @taikhoan varchar(50) as
delete from QUANTRI where TaiKhoan = @taikhoan
GO
create procedure insertPX @mapx varchar(10), @ngayxuat datetime, @manv varchar(10), @makh varchar(10) as
insert into PHIEUXUAT (MaPX, NgayXuat, MaNV, MaKH, ThanhTien) values (@mapx, @ngayxuat, @manv, @makh, 0)
GO
-- @thanhtien là tổng của cả phiếu, lưu trên PHIEUXUAT
create procedure insertCTPX @mapx varchar(10), @mamh varchar(10), @soluongxuat int, @dongiaxuat float, @khuyenmai float, @thanhtien float, @tgbaohanh int, @thue float as
insert into CT_PHIEUXUAT (MaPX, MaMH, SoLuongXuat, DonGiaXuat, KhuyenMai, TGBaoHanh, Thue) values (@mapx, @mamh, @soluongxuat, @dongiaxuat, @khuyenmai, @tgbaohanh, @thue);
update PHIEUXUAT set ThanhTien = @thanhtien where MaPX = @mapx
GO
create procedure deletePBH @mapbh varchar(10) as
delete from CT_PHIEUBAOHANH where MaPBH = @mapbh;
delete from PHIEUBAOHANH where MaPBH = @mapbh
GO
-- #endregion

-- #region Dữ liệu ban đầu
insert into QUYEN (KHQuyen, LoaiQuyen) values ('AD', 'Quan tri')
GO
insert into QUYEN (KHQuyen, LoaiQuyen) values ('QL', 'Quan ly')
GO
insert into QUYEN (KHQuyen, LoaiQuyen) values ('NV', 'Nhan vien')
GO
insert into QUYDINH (ThueVAT) values (0.1)
GO
insert into CHUCVU (MaCV, TenCV, HeSoLuong, KHQuyen) values ('CV001', 'Quan tri', 1, 'AD')
GO
insert into NHANVIEN (MaNV, TenNV, CMND, DiaChi, DienThoai, MaCV) values ('NV001', 'Quan tri vien', '000000001', 'Cua hang', '0000000000', 'CV001')
GO
-- Tài khoản admin, mật khẩu admin (lưu là Utility.Encrypt("admin"), MD5)
insert into QUANTRI (TaiKhoan, MatKhau, MaNV, KHQuyen) values ('admin', '21232f297a57a5a743894a0e4a801fc3', 'NV001', 'AD')
GO
insert into LOAIHANG (MaLoai, TenLoai) values ('LOAI001', 'CPU')
GO
insert into LOAIHANG (MaLoai, TenLoai) values ('LOAI002', 'RAM')
GO
insert into LOAIHANG (MaLoai, TenLoai) values ('LOAI003', 'Mainboard')
GO
insert into NHASANXUAT (MaNSX, TenNSX) values ('NSX001', 'Intel')
GO
insert into NHASANXUAT (MaNSX, TenNSX) values ('NSX002', 'Kingston')
GO
insert into NHASANXUAT (MaNSX, TenNSX) values ('NSX003', 'Asus')
GO
insert into NUOC (MaNuoc, TenNuoc) values ('NUOC001', 'Viet Nam')
GO
insert into NUOC (MaNuoc, TenNuoc) values ('NUOC002', 'Trung Quoc')
GO
insert into NUOC (MaNuoc, TenNuoc) values ('NUOC003', 'Dai Loan')
GO
insert into NUOCSX (MaNuocSX, TenNuocSX) values ('NUOCSX001', 'Viet Nam')
GO
-- #endregion
