// Stand-in for the SAT bulk-download web services (SOAP 1.1 over HTTP on 127.0.0.1): Autentica issues
// a token; SolicitaDescarga, VerificaSolicitudDescarga and Descargar refuse a call without an issued
// token ("WRAP access_token" header) with a SOAP fault. A filed request answers Aceptada (1) on its
// first check, EnProceso (2) on the second and then Terminada (3) with one package, a zip built from
// the CFDI XML files of the folder whose issuer/receiver RFC and date match the request (the files for
// TipoSolicitud CFDI, a metadata text for Metadata), or Rechazada (5, code 5004) when none match;
// Error (4) for a range ending before it starts, Vencida (6) after 72 hours. The signature is not checked.
// Usage: dotnet SATWebServices.dll <port> <folder of CFDI XML files>
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

int port = int.Parse(args[0]);
string folder = args[1];
XNamespace sat = "http://DescargaMasivaTerceros.sat.gob.mx";
var tokens = new HashSet<string>();
var requests = new Dictionary<string, Request>();
var packages = new Dictionary<string, byte[]>();
HttpListener listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"SAT web services stand-in on http://127.0.0.1:{port}/, CFDI from {folder}");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string header = "", body, error = null;
    try
    {
        XElement call = XDocument.Load(context.Request.InputStream).Descendants().First(x => x.Name.LocalName == "Body").Elements().First();
        XElement data = call.Elements().FirstOrDefault();
        string token = Regex.Match(context.Request.Headers["Authorization"] ?? "", "access_token=\"(.*)\"").Groups[1].Value;
        if (call.Name.LocalName != "Autentica" && !tokens.Contains(token))
            throw new Exception("Token no válido");
        switch (call.Name.LocalName)
        {
            case "Autentica":
                token = Guid.NewGuid().ToString("N");
                tokens.Add(token);
                body = $"<AutenticaResponse xmlns=\"http://DescargaMasivaTerceros.gob.mx\"><AutenticaResult>{token}</AutenticaResult></AutenticaResponse>";
                break;
            case "SolicitaDescarga":
                var request = new Request(Guid.NewGuid().ToString().ToUpper(), (string)data.Attribute("RfcEmisor"), (string)data.Attribute("RfcReceptor"),
                                          DateTime.Parse((string)data.Attribute("FechaInicial")), DateTime.Parse((string)data.Attribute("FechaFinal")),
                                          (string)data.Attribute("TipoSolicitud") ?? "CFDI", DateTime.Now);
                requests[request.Id] = request;
                body = $"<SolicitaDescargaResponse xmlns=\"{sat}\"><SolicitaDescargaResult IdSolicitud=\"{request.Id}\" CodEstatus=\"5000\" Mensaje=\"Solicitud Aceptada\"/></SolicitaDescargaResponse>";
                break;
            case "VerificaSolicitudDescarga":
                body = $"<VerificaSolicitudDescargaResponse xmlns=\"{sat}\"><VerificaSolicitudDescargaResult CodEstatus=\"5000\" {Verify((string)data.Attribute("IdSolicitud"))}</VerificaSolicitudDescargaResult></VerificaSolicitudDescargaResponse>";
                break;
            default:
                bool found = packages.TryGetValue((string)data.Attribute("IdPaquete") ?? "", out byte[] zip);
                header = $"<h:respuesta CodEstatus=\"{(found ? "5000" : "5004")}\" Mensaje=\"{(found ? "Solicitud Aceptada" : "No se encontró la información")}\" xmlns:h=\"{sat}\"/>";
                body = $"<RespuestaDescargaMasivaTercerosSalida xmlns=\"{sat}\"><Paquete>{(found ? Convert.ToBase64String(zip) : "")}</Paquete></RespuestaDescargaMasivaTercerosSalida>";
                break;
        }
        Console.WriteLine($"{call.Name.LocalName}: {body.Substring(0, Math.Min(body.Length, 300))}");
    }
    catch (Exception ex)
    {
        error = ex.Message;
        body = $"<s:Fault><faultcode>s:Client</faultcode><faultstring>{SecurityElement.Escape(error)}</faultstring></s:Fault>";
        Console.WriteLine("Fault: " + error);
    }
    byte[] bytes = Encoding.UTF8.GetBytes($"<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header>{header}</s:Header><s:Body>{body}</s:Body></s:Envelope>");
    context.Response.StatusCode = error == null ? 200 : 500;
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
}

// Attributes (and IdsPaquetes) of a check of the request.
string Verify(string id)
{
    string Answer(int state, string code, string message, int count = 0, string ids = "") =>
        $"EstadoSolicitud=\"{state}\" CodigoEstadoSolicitud=\"{code}\" NumeroCFDIs=\"{count}\" Mensaje=\"{message}\">{ids}";
    if (!requests.TryGetValue(id ?? "", out Request request))
        return Answer(5, "5004", "No se encontró la solicitud");
    if (request.Initial > request.Final)
        return Answer(4, "301", "La fecha inicial es posterior a la final");
    if (DateTime.Now - request.Filed > TimeSpan.FromHours(72))
        return Answer(6, "5000", "Solicitud vencida");
    if (++request.Checks < 3)
        return Answer(request.Checks, "5000", "Solicitud Aceptada");
    var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(x => (File: x, Xml: XDocument.Load(x).Root)).Where(x => Matches(request, x.Xml)).ToList() : new();
    if (files.Count == 0)
        return Answer(5, "5004", "No se encontró la información");
    string package = request.Id + "_01";
    using (var stream = new MemoryStream())
    {
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
        {
            if (request.Type == "CFDI")
                files.ForEach(x => zip.CreateEntryFromFile(x.File, Path.GetFileName(x.File)));
            else
                using (var writer = new StreamWriter(zip.CreateEntry(package + ".txt").Open()))
                {
                    writer.WriteLine("Uuid~RfcEmisor~NombreEmisor~RfcReceptor~NombreReceptor~FechaEmision~Monto~EfectoComprobante~Estatus");
                    files.ForEach(x => writer.WriteLine(string.Join("~", Value(x.Xml, "TimbreFiscalDigital", "UUID"), Value(x.Xml, "Emisor", "Rfc"), Value(x.Xml, "Emisor", "Nombre"),
                                                                    Value(x.Xml, "Receptor", "Rfc"), Value(x.Xml, "Receptor", "Nombre"), Value(x.Xml, null, "Fecha"),
                                                                    Value(x.Xml, null, "Total"), Value(x.Xml, null, "TipoDeComprobante"), "1")));
                }
        }
        packages[package] = stream.ToArray();
    }
    return Answer(3, "5000", "Solicitud Aceptada", files.Count, $"<IdsPaquetes>{package}</IdsPaquetes>");
}

static bool Matches(Request request, XElement cfdi) =>
    (string.IsNullOrEmpty(request.Issuer) || request.Issuer == Value(cfdi, "Emisor", "Rfc")) && (string.IsNullOrEmpty(request.Receiver) || request.Receiver == Value(cfdi, "Receptor", "Rfc"))
    && DateTime.TryParse(Value(cfdi, null, "Fecha"), out DateTime date) && date >= request.Initial && date <= request.Final;

// Attribute of the CFDI root (element null) or of its first descendant with that name, whatever the case (CFDI 3.2 uses lower case).
static string Value(XElement cfdi, string element, string attribute)
{
    XElement node = element == null ? cfdi : cfdi.Descendants().FirstOrDefault(x => x.Name.LocalName == element);
    return node?.Attributes().FirstOrDefault(x => string.Equals(x.Name.LocalName, attribute, StringComparison.OrdinalIgnoreCase))?.Value ?? "";
}

record Request(string Id, string Issuer, string Receiver, DateTime Initial, DateTime Final, string Type, DateTime Filed)
{
    public int Checks { get; set; }
}
