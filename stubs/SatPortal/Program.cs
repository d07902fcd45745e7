// Stand-in for the SAT CFDI portal's file download: the URLs that the portal search stores in
// SATProcessCFDI.URL, fetched by the downloader with the session cookie stored in SATProcess.Cookie.
// It serves any file of a folder by its name (the last segment of the URL path), only to a request
// whose Cookie header is the session cookie given here (403 otherwise; 404 for a name not in the
// folder). After <limit> files it answers, as the portal does, a page saying that no more documents
// can be downloaded.
// Usage: dotnet SatPortal.dll <port> <folder> <cookie> [limit]   (listens on http://127.0.0.1:<port>/)
using System.Net;
using System.Text;

int port = int.Parse(args[0]);
string folder = args[1], cookie = args[2];
int limit = args.Length > 3 ? int.Parse(args[3]) : int.MaxValue, served = 0;
HttpListener listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"SAT portal download stand-in on http://127.0.0.1:{port}/ serving {folder}");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string name = Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
    string file = Path.Combine(folder, name);
    byte[] body = Array.Empty<byte>();
    if (context.Request.Headers["Cookie"] != cookie)
        context.Response.StatusCode = 403;
    else if (served >= limit)
    {
        body = Encoding.UTF8.GetBytes("<html><body><span id=\"lblMensaje\">Ya no puedes descargar más documentos por hoy.</span></body></html>");
        context.Response.ContentType = "text/html; charset=utf-8";
    }
    else if (name.Length == 0 || !File.Exists(file))
        context.Response.StatusCode = 404;
    else
    {
        body = File.ReadAllBytes(file);
        served++;
    }
    context.Response.ContentLength64 = body.Length;
    context.Response.OutputStream.Write(body);
    context.Response.Close();
    Console.WriteLine($"{context.Request.Url.AbsolutePath}: {context.Response.StatusCode} {body.Length}");
}
