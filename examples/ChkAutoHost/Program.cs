// Example of the host side of CHKAUTO: opens the pipe server "ConnectionServer", starts
// AuditaNET.exe <login> <password> CHKAUTO [ProjectId=N] and prints the messages that arrive
// ([PROGRESS]n ... [PROGRESS]99, or [ERROR]:message) until AuditaNET ends.
// Usage: mono ChkAutoHost.exe <path of AuditaNET.exe> [ProjectId=1]
using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;

class Program
{
    static int Main(string[] args)
    {
        string Exe = args[0];
        string Project = args.Length > 1 ? args[1] : "[ProjectId=1]";
        using (NamedPipeServerStream Server = new NamedPipeServerStream("ConnectionServer", PipeDirection.InOut))
        {
            Process AuditaNET = Process.Start(new ProcessStartInfo("mono", $"\"{Exe}\" LORVAVEX x CHKAUTO {Project}") { UseShellExecute = false });
            // AuditaNET may end before it connects (for instance when the project cannot be reached).
            var Connected = Server.WaitForConnectionAsync();
            while (!Connected.Wait(200))
                if (AuditaNET.HasExited)
                {
                    Console.WriteLine($"AuditaNET terminó con código {AuditaNET.ExitCode}");
                    return AuditaNET.ExitCode;
                }
            byte[] Buffer = new byte[4096];
            int Read;
            while ((Read = Server.Read(Buffer, 0, Buffer.Length)) > 0)
                Console.WriteLine(Encoding.ASCII.GetString(Buffer, 0, Read));
            AuditaNET.WaitForExit();
            Console.WriteLine($"AuditaNET terminó con código {AuditaNET.ExitCode}");
            return AuditaNET.ExitCode;
        }
    }
}
