/*
 * Static string fields shared application-wide; each starts empty until assigned.
 */
namespace QLLinhKien.GUI
{
    class Variable
    {
        public static string strMaNV = "";
        public static string strUserAccount = "";
        public static string strTenNV = "";
    }
}
