using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using AuditaNET.Forms.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using Xunit;

namespace AuditaNET.Tests
{
  public class LoginFailureMailTests
  {
    [Theory]
    [InlineData("admin1@empresa.example;admin2@empresa.example", new[] { "auditanet@empresa.example", "admin1@empresa.example", "admin2@empresa.example" })]
    [InlineData("", new[] { "auditanet@empresa.example" })]
    public void FailedAutomaticLoginMailsTheSmtpLoginAndTheAdministrators(string Administrators, string[] Recipients)
    {
      TestProjects.SelectNew();
      new CHKAuditaNET().ExecuteAssemblyBookStructure();
      SmtpListener Smtp = new SmtpListener();
      Db.Insert("ClientConfiguration", new { SmtpServer = "127.0.0.1", SmtpPort = Smtp.Port, SmtpLogin = "auditanet@empresa.example", SmtpPass = "clave", SmtpSSL = false, AdministratorEmail = Administrators });

      using (xANC240010 Form = new xANC240010())
        typeof(xANC240010).GetMethod("SendMailLoginFail", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { "Tiempo de espera agotado" });

      Assert.True(Smtp.Received.Wait(10000));
      Assert.Equal(Recipients, Smtp.Recipients);
      Assert.Contains("auditanet@empresa.example", Smtp.Header("From"));
      Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Tiempo de espera agotado")), Smtp.Data);
    }

    /// <summary>One SMTP session on a free local port: keeps the recipients and the message.</summary>
    class SmtpListener
    {
      readonly TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
      public readonly List<string> Recipients = new List<string>();
      public string Data = "";
      public readonly Task Received;
      public int Port => ((IPEndPoint)Listener.LocalEndpoint).Port;

      public SmtpListener()
      {
        Listener.Start();
        Received = Task.Run(() => Serve());
      }

      public string Header(string Name)
      {
        foreach (string Line in Data.Split(new[] { "\r\n" }, StringSplitOptions.None))
          if (Line.StartsWith(Name + ":", StringComparison.OrdinalIgnoreCase)) return Line;
        return "";
      }

      void Serve()
      {
        using (TcpClient Client = Listener.AcceptTcpClient())
        using (StreamReader Reader = new StreamReader(Client.GetStream(), Encoding.ASCII))
        using (StreamWriter Writer = new StreamWriter(Client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
        {
          Writer.WriteLine("220 localhost");
          string Line;
          while ((Line = Reader.ReadLine()) != null)
          {
            string Command = Line.ToUpperInvariant();
            if (Command.StartsWith("RCPT TO:"))
              Recipients.Add(Line.Substring(8).Trim().Trim('<', '>'));
            if (Command == "DATA")
            {
              Writer.WriteLine("354 go on");
              StringBuilder Message = new StringBuilder();
              while ((Line = Reader.ReadLine()) != null && Line != ".")
                Message.Append(Line).Append("\r\n");
              Data = Message.ToString();
            }
            if (Command == "QUIT")
            {
              Writer.WriteLine("221 bye");
              break;
            }
            Writer.WriteLine("250 ok");
          }
        }
        Listener.Stop();
      }
    }
  }
}
