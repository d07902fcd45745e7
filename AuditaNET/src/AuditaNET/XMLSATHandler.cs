using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AuditaNET
{
    /// <summary>
    /// The SAT portal session kept by the process's WebBrowser controls (WinINet cookie store).
    /// </summary>
    public static class XMLSATHandler
    {
        private const int INTERNET_COOKIE_HTTPONLY = 0x00002000;
        private const int ERROR_NO_MORE_ITEMS = 259;

        [DllImport("wininet.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string Url, string CookieName, StringBuilder CookieData, ref int Size, int Flags, IntPtr Reserved);

        /// <summary>
        /// The cookies that the browsers send to Url, HttpOnly session cookies included, as a Cookie
        /// header value ("name=value; name2=value2"); empty when there is none.
        /// </summary>
        public static string getCookie(string url)
        {
            try
            {
                int Size = 0;
                if (!InternetGetCookieEx(url, null, null, ref Size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
                {
                    int Error = Marshal.GetLastWin32Error();
                    if (Error == ERROR_NO_MORE_ITEMS)
                        return string.Empty;
                    throw new Exception(string.Format("Error de WinINet {0}", Error));
                }
                StringBuilder CookieData = new StringBuilder(Size);
                if (!InternetGetCookieEx(url, null, CookieData, ref Size, INTERNET_COOKIE_HTTPONLY, IntPtr.Zero))
                    throw new Exception(string.Format("Error de WinINet {0}", Marshal.GetLastWin32Error()));
                return CookieData.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("getCookie: {0}", ex.Message));
            }
        }
    }
}
