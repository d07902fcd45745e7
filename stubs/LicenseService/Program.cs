// Stand-in for the licence service that AuditaNET asks for projects missing from Projects.sys.
// It answers every SOAP call with an empty response, so GetProject always returns no project: it
// refuses every project and grants no licence.
// Usage: dotnet LicenseService.dll <port>   (listens on http://127.0.0.1:<port>/)
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

int port = args.Length > 0 ? int.Parse(args[0]) : 14380;
HttpListener listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Licence service stand-in on http://127.0.0.1:{port}/ (refuses every project)");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    context.Request.InputStream.CopyTo(Stream.Null);
    string action = (context.Request.Headers["SOAPAction"] ?? string.Empty).Trim('"');
    string method = Regex.Match(action, @"[^/]+$").Value;
    string body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + $"<{method}Response xmlns=\"http://tempuri.org/\" />"
                + "</soap:Body></soap:Envelope>";
    byte[] bytes = Encoding.UTF8.GetBytes(body);
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.ContentLength64 = bytes.Length;
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
    Console.WriteLine($"{method}: refused");
}
