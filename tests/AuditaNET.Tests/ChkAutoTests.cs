using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using Xunit;

namespace AuditaNET.Tests
{
    public class ChkAutoTests
    {
        [Fact]
        public void ChkAutoReportsProgressOverThePipeAndBuildsTheDatabase()
        {
            TestProjects.SelectNew();
            string Exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AuditaNET.exe");
            StringBuilder Messages = new StringBuilder();

            using (NamedPipeServerStream Server = new NamedPipeServerStream("ConnectionServer", PipeDirection.InOut))
            using (Process AuditaNET = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" LORVAVEX x CHKAUTO [ProjectId=100]", Exe)) { UseShellExecute = false }))
            {
                Server.WaitForConnection();
                byte[] Buffer = new byte[4096];
                int Read;
                while ((Read = Server.Read(Buffer, 0, Buffer.Length)) > 0)
                    Messages.Append(Encoding.ASCII.GetString(Buffer, 0, Read));
                Assert.True(AuditaNET.WaitForExit(60000));
                Assert.Equal(0, AuditaNET.ExitCode);
            }

            Assert.StartsWith("[PROGRESS]", Messages.ToString());
            Assert.EndsWith("[PROGRESS]98[PROGRESS]99", Messages.ToString());
            Assert.True(Db.Exists("SP_ComprobantesConPagosSATDorvitec"));
        }
    }
}
