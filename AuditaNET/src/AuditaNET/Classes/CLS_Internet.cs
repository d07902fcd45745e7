using System.Net.NetworkInformation;

namespace AuditaNET.Classes
{
    /// <summary>
    /// State of the machine's network connection.
    /// </summary>
    public static class CLS_Internet
    {
        /// <summary>
        /// True when a network interface other than loopback is up.
        /// </summary>
        public static bool isConnectedtoInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
