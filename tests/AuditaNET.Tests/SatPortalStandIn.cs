using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace AuditaNET.Tests
{
    /// <summary>
    /// The SAT portal stand-in (stubs/SatPortal) serving the files of a folder to the given cookie, until disposed.
    /// </summary>
    sealed class SatPortalStandIn : IDisposable
    {
        readonly Process Server;

        public SatPortalStandIn(int Port, string Folder, string Cookie)
        {
            string StandIn = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/SatPortal/bin/Release/net10.0/SatPortal.dll"));
            Server = Process.Start(new ProcessStartInfo("dotnet", string.Format("\"{0}\" {1} \"{2}\" {3}", StandIn, Port, Folder, Cookie)) { UseShellExecute = false, RedirectStandardOutput = true });
            for (int i = 0; i < 100 && !Listening(Port); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            Server.Kill();
            Server.Dispose();
        }

        static bool Listening(int Port)
        {
            try
            {
                using (TcpClient Client = new TcpClient("127.0.0.1", Port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
