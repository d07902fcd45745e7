/*
 * Runs a three-step bulk download of documents through generated web-service clients.
 * SendRequestWSSAT submits a request and records its id, VerifyRequestWSSAT checks that request
 * and lists its package ids, and the two download methods save each package as a zip in a folder
 * named after the request. Each of these four steps first calls GetOrCreatePFX, which builds or
 * reuses a PFX file and sets the static PFX path and password, and then GetToken, which
 * authenticates with that certificate. The token goes into a WRAP Authorization header set inside
 * an OperationContextScope, and each request body carries a signature block built from the same
 * certificate. CreateTagForm separately builds a window title and brings an existing window with
 * that title to the front.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using AuditaNET.Authenticator;
using AuditaNET.Downloader;
using AuditaNET.Requester;
using AuditaNET.Verifier;
using DevExpress.XtraPrinting.HtmlExport.Native;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
using LORVAVEX.PROCNASA.BusinessLayer;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace AuditaNET.Classes
{
    /// <summary>
    /// Almost every member is static, so the PFX path and password are shared process-wide state
    /// that GetOrCreatePFX overwrites on each call; calls running at the same time share them.
    /// </summary>
    public class CLS_SATWSProcess
    {
        public CLS_SATWSProcess() { }

        /// <summary>
        /// Win32 imports used only by CreateTagForm; FindWindow returns the window handle as an
        /// int, with 0 meaning no window matched.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr SetForegroundWindow(int hWnd);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("User32.dll")]
        private static extern int FindWindow(string ClassName, string WindowName);

        public string MssgGral { get; set; }
        /// <summary>
        /// Set by GetOrCreatePFX to the key password of the stored certificate, which also protects
        /// the generated PFX; GetToken and the signature builders read it, so it must be set before
        /// they run.
        /// </summary>
        public static string PasswordPfx { get; set; }
        /// <summary>
        /// Path of the PFX file that GetOrCreatePFX returned most recently; the operation methods
        /// reassign it before they use it.
        /// </summary>
        public static string FileNamePfX { get; set; }

        /// <summary>
        /// Returns String.Empty on success and "SendRequestWSSAT:" plus the exception message on
        /// any failure, so callers test for an empty string rather than catch. On success the ref
        /// SolicitudInfo gets the request id, status code and message from the reply; on failure it
        /// is left unchanged. Tipo defaults to a metadata request.
        /// </summary>
        public static string SendRequestWSSAT(ref CLS_SolicitudInfo SolicitudInfo, AuditaNET.Requester.TipoDescargaMasivaTerceros Tipo = AuditaNET.Requester.TipoDescargaMasivaTerceros.Metadata)
        {
            try
            {
                // The order matters here: GetOrCreatePFX sets PasswordPfx, and GetToken and
                // SignatureRequester both read it on the next lines.
                FileNamePfX = GetOrCreatePFX();
                string token = GetToken(FileNamePfX, PasswordPfx);

                // Copies the RFCs and the date range from SolicitudInfo into the request body and
                // adds a signature built from the same PFX.
                SolicitudDescargaMasivaTercero solicitudDescargaMasivaTercero = new SolicitudDescargaMasivaTercero()
                {
                    RfcSolicitante = SolicitudInfo.RFCSolicitante,
                    RfcEmisor = SolicitudInfo.RFCEmisor,
                    RfcReceptor = SolicitudInfo.RFCReceptor,
                    FechaInicial = SolicitudInfo.FechaInicial,
                    FechaFinal = SolicitudInfo.FechaFinal,
                    TipoSolicitud = Tipo,
                    Signature = SignatureRequester(FileNamePfX, PasswordPfx)
                };

                RespuestaSolicitudDescMasTercero respuesta = null;
                SolicitaDescargaServiceClient solicitaDescargaServiceClient = new SolicitaDescargaServiceClient();
                // The scope makes this client's channel the current OperationContext, so the HTTP
                // header added below is sent only with the SolicitaDescarga call made inside the
                // block; a call made after the block would go out without the Authorization
                // header.
                using (OperationContextScope scope = new OperationContextScope(solicitaDescargaServiceClient.InnerChannel))
                {
                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    // The token is URL-decoded with the DevExpress helper before it is wrapped as
                    // WRAP access_token="token"; the verify and download methods put the token
                    // into the header as it is.
                    requestMessage.Headers["Authorization"] = "WRAP access_token=\"" + DXHttpUtility.UrlDecode(token) + "\"";
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                    //Invocar servicio para obtener la respuesta
                    respuesta = solicitaDescargaServiceClient.SolicitaDescarga(solicitudDescargaMasivaTercero);
                }
                // A null reply becomes an exception so that it reaches the catch below and is
                // returned as text, like every other failure.
                if (respuesta == null)
                    throw new Exception("No se obtuvo la respuesta de la solicitud");

                // These three values are the method's real output, because the request id is the
                // key that VerifyRequestWSSAT and the download methods use later.
                SolicitudInfo.IdSolicitud = respuesta.IdSolicitud;
                SolicitudInfo.CodEstatus = respuesta.CodEstatus;
                SolicitudInfo.Mensaje = respuesta.Mensaje;
                return String.Empty;
            }
            catch (Exception ex)
            {
                return String.Format("SendRequestWSSAT:{0}", ex.Message);
            }
        }
        /// <summary>
        /// Builds the signature block for the request proxy from the certificate in the PFX at
        /// path. The digest value is the certificate hash, the signature value is the encoded
        /// public key, and KeyInfo carries the issuer name, the serial number as a hex string and
        /// the raw certificate bytes. SignatureVerifier and SignatureDownloader build the same
        /// block for their own proxy types, so a change here has to be repeated in both.
        /// </summary>
        public static AuditaNET.Requester.SignatureType SignatureRequester(string path, string password)
        {
            // The certificate is loaded again from disk on every call; a wrong password or a
            // missing file throws here, and the caller's try block catches it.
            X509Certificate2 cert = new X509Certificate2(path, password, X509KeyStorageFlags.DefaultKeySet);

            AuditaNET.Requester.SignatureType signatureObject = new AuditaNET.Requester.SignatureType();

            signatureObject.SignedInfo = new AuditaNET.Requester.SignedInfoType();
            signatureObject.SignedInfo.CanonicalizationMethod = new AuditaNET.Requester.CanonicalizationMethodType();
            signatureObject.SignedInfo.CanonicalizationMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.SignatureMethod = new AuditaNET.Requester.SignatureMethodType();
            signatureObject.SignedInfo.SignatureMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference = new AuditaNET.Requester.ReferenceType();
            signatureObject.SignedInfo.Reference.DigestMethod = new AuditaNET.Requester.DigestMethodType();
            signatureObject.SignedInfo.Reference.DigestMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference.DigestValue = cert.GetCertHash();

            signatureObject.SignatureValue = cert.GetPublicKey();

            signatureObject.KeyInfo = new AuditaNET.Requester.KeyInfoType();
            signatureObject.KeyInfo.X509Data = new AuditaNET.Requester.X509DataType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial = new AuditaNET.Requester.X509IssuerSerialType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509IssuerName = cert.IssuerName.Name;
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509SerialNumber = cert.GetSerialNumberString();
            signatureObject.KeyInfo.X509Data.X509Certificate = cert.RawData;

            return signatureObject;
        }
        /// <summary>
        /// Same construction as SignatureRequester, but it fills the Verifier proxy's own signature
        /// types, which the verification request needs.
        /// </summary>
        public static AuditaNET.Verifier.SignatureType SignatureVerifier(string path, string password)
        {
            X509Certificate2 cert = new X509Certificate2(path, password, X509KeyStorageFlags.DefaultKeySet);

            AuditaNET.Verifier.SignatureType signatureObject = new AuditaNET.Verifier.SignatureType();

            signatureObject.SignedInfo = new AuditaNET.Verifier.SignedInfoType();
            signatureObject.SignedInfo.CanonicalizationMethod = new AuditaNET.Verifier.CanonicalizationMethodType();
            signatureObject.SignedInfo.CanonicalizationMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.SignatureMethod = new AuditaNET.Verifier.SignatureMethodType();
            signatureObject.SignedInfo.SignatureMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference = new AuditaNET.Verifier.ReferenceType();
            signatureObject.SignedInfo.Reference.DigestMethod = new AuditaNET.Verifier.DigestMethodType();
            signatureObject.SignedInfo.Reference.DigestMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference.DigestValue = cert.GetCertHash();

            signatureObject.SignatureValue = cert.GetPublicKey();

            signatureObject.KeyInfo = new AuditaNET.Verifier.KeyInfoType();
            signatureObject.KeyInfo.X509Data = new AuditaNET.Verifier.X509DataType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial = new AuditaNET.Verifier.X509IssuerSerialType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509IssuerName = cert.IssuerName.Name;
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509SerialNumber = cert.GetSerialNumberString();
            signatureObject.KeyInfo.X509Data.X509Certificate = cert.RawData;

            return signatureObject;
        }
        /// <summary>
        /// Checks the status of the request in SolicitudInfo.IdSolicitud and returns a
        /// CLS_VerificacionInfo with the status, the CFDI count and the package ids. Any exception,
        /// from building the PFX to the service call, makes it return null with no message, so a
        /// null result is the only sign of failure. On success it also writes the status and its
        /// enum name back into the ref SolicitudInfo.
        /// </summary>
        public static CLS_VerificacionInfo VerifyRequestWSSAT(ref CLS_SolicitudInfo SolicitudInfo)
        {
            try
            {
                FileNamePfX = GetOrCreatePFX();
                string token = GetToken(FileNamePfX, PasswordPfx);

                // Only the request id and the requesting RFC are sent; the service identifies the
                // request by the id that SendRequestWSSAT stored.
                VerificaSolicitudDescargaMasivaTercero verificacion = new VerificaSolicitudDescargaMasivaTercero
                {
                    IdSolicitud = SolicitudInfo.IdSolicitud,
                    RfcSolicitante = SolicitudInfo.RFCSolicitante,
                    Signature = SignatureVerifier(FileNamePfX, PasswordPfx)
                };
                VerificaSolicitudDescargaServiceClient verificaSolicitudDescargaServiceClient = new VerificaSolicitudDescargaServiceClient();
                RespuestaVerificaSolicitudDescMasTercero respuesta = null;
                using (OperationContextScope scope = new OperationContextScope(verificaSolicitudDescargaServiceClient.InnerChannel))
                {
                    HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                    // Unlike SendRequestWSSAT, the token goes into the header without
                    // URL-decoding.
                    requestMessage.Headers["Authorization"] = "WRAP access_token=\"" + token + "\"";
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;
                    //Invocar servicio para obtener la respuesta
                    respuesta = verificaSolicitudDescargaServiceClient.VerificaSolicitudDescarga(verificacion);
                }
                if (respuesta == null)
                    throw new Exception("No se obtuvo la respuesta de la verificación");

                // Turns each package id into a CLS_PaqueteInfo; when the reply has no ids, the
                // list stays empty rather than null, so callers can iterate over it without a null
                // check.
                List<CLS_PaqueteInfo> Paquetes = new List<CLS_PaqueteInfo>();
                if (respuesta.IdsPaquetes != null)
                {
                    foreach (string item in respuesta.IdsPaquetes)
                        Paquetes.Add(new CLS_PaqueteInfo
                        {
                            IdPaquete = item
                        });
                }
                // IdsPaquete flattens the ids with "|" for storage, so ids A1 and A2 become
                // "A1|A2", and no ids give an empty string; Paquetes keeps the same ids as a list.
                var verify = new CLS_VerificacionInfo()
                {
                    EstadoSolicitud = respuesta.EstadoSolicitud.ToString(),
                    CodigoEstadoSolicitud = respuesta.CodigoEstadoSolicitud,
                    CodEstatus = respuesta.CodEstatus,
                    Mensaje = respuesta.Mensaje,
                    NumeroCFDIs = respuesta.NumeroCFDIs,
                    RFCSolicitante = SolicitudInfo.RFCSolicitante,
                    IdSolicitud = SolicitudInfo.IdSolicitud,
                    IdsPaquete = respuesta.IdsPaquetes != null ? String.Join("|", respuesta.IdsPaquetes) : String.Empty,
                    Paquetes = Paquetes,
                    EstatusAuditaNET = respuesta.EstadoSolicitud
                };
                // The reply's state enum is cast by its number into CLS_SolicitudInfo.Estatus, so
                // the two enums must keep matching numeric values. If a number has no name in
                // Estatus, Enum.GetName returns null for the description.
                SolicitudInfo.EstatusAuditaNET = (CLS_SolicitudInfo.Estatus)verify.EstatusAuditaNET;
                SolicitudInfo.DescEstatusAuditaNET = Enum.GetName(typeof(CLS_SolicitudInfo.Estatus), SolicitudInfo.EstatusAuditaNET);
                return verify;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Downloads every package listed in the stored verification of this request and returns
        /// one CLS_DescargaInfo for each zip saved. Errors never throw: each failure appends its
        /// message to ErrorMssgOutput, a failed package is skipped, and the loop goes on, so the
        /// list can be partial or empty. Callers should compare its count with the package count
        /// and read ErrorMssgOutput.
        /// </summary>
        public static List<CLS_DescargaInfo> DownloadFromSWSAT(ref CLS_SolicitudInfo SolicitudInfo, string PathDownload, ref string ErrorMssgOutput)
        {
            List<CLS_DescargaInfo> iLstDownload = new List<CLS_DescargaInfo>();
            try
            {
                // The package list comes from the verification saved in the data layer, not from a
                // new service call, so VerifyRequestWSSAT's result must have been stored first.
                CLS_Verificacion_BAL cls_Verificacion_BAL = new CLS_Verificacion_BAL();
                // Apostrophes in the request id are doubled so that the id stays inside the quoted
                // literal of the filter text; a null id passes through as null because of the ?.
                // operator.
                CLS_VerificacionInfo iVerificacionInfo = cls_Verificacion_BAL.GetEntityObjectByFilter($"{CLS_SolicitudInfo.ColumnsMap.IdSolicitud}='{SolicitudInfo.IdSolicitud?.Replace("'", "''")}'");
                if (iVerificacionInfo == null)
                    throw new Exception("No se encontró la información de la verificación de la solicitud");

                // A null list and an empty list both stop the method before any PFX, folder or
                // client is created, and both give the same message.
                if (iVerificacionInfo.Paquetes == null)
                    throw new Exception("No se encontraron los paquetes de la solicitud");

                if (iVerificacionInfo.Paquetes.Count == 0)
                    throw new Exception("No se encontraron los paquetes de la solicitud");

                FileNamePfX = GetOrCreatePFX();

                // Each request gets its own subfolder, for example PathDownload\abc123 for request
                // id abc123; CreateDirectory runs only when the folder is missing.
                string PathDownladSolicitud = Path.Combine(PathDownload, SolicitudInfo.IdSolicitud);
                if (!Directory.Exists(PathDownladSolicitud))
                    Directory.CreateDirectory(PathDownladSolicitud);

                // One client and one respuesta variable are reused for every package, while each
                // package gets its own token and signature.
                DescargaMasivaTercerosServiceClient descargaMasivaTercerosServiceClient = new DescargaMasivaTercerosServiceClient();
                RespuestaDescargaMasivaTerceros respuesta = null;
                foreach (CLS_PaqueteInfo iPaquete in iVerificacionInfo.Paquetes)
                {
                    // This inner try keeps one failed package from stopping the rest: its message
                    // is appended and the loop moves on.
                    try
                    {
                        // A new token is requested for each package, so a long loop does not go on
                        // with a token issued at the start.
                        string token = GetToken(FileNamePfX, PasswordPfx);

                        PeticionDescargaMasivaTerceros peticionDescarga = new PeticionDescargaMasivaTerceros()
                        {
                            IdPaquete = iPaquete.IdPaquete,
                            RfcSolicitante = SolicitudInfo.RFCSolicitante,
                            Signature = SignatureDownloader(FileNamePfX, PasswordPfx)
                        };

                        using (OperationContextScope scope = new OperationContextScope(descargaMasivaTercerosServiceClient.InnerChannel))
                        {
                            HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                            requestMessage.Headers["Authorization"] = "WRAP access_token=\"" + token + "\"";
                            OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                            Stream zipContent = null;
                            // The zip arrives through the out stream, separate from the status
                            // reply; both must be present before anything is written.
                            respuesta = descargaMasivaTercerosServiceClient.Descargar(peticionDescarga, out zipContent);
                            if (respuesta == null)
                                throw new Exception($"No se pudo obtener respuesta del IdPaquete {iPaquete.IdPaquete}|{Environment.NewLine}");

                            if (zipContent == null)
                                throw new Exception($"No se pudo obtener el archivo zip del IdPaquete {iPaquete.IdPaquete}|{Environment.NewLine}");

                            // Any status code other than "5000" is treated as a failure for this
                            // package, and the service's code and message go into the error text.
                            if (respuesta.CodEstatus != "5000")
                                throw new Exception($"No se pudo obtener el IdPaquete {iPaquete.IdPaquete}.{Environment.NewLine} CodEstatus:{respuesta.CodEstatus} {Environment.NewLine} Mensaje:{respuesta.Mensaje}| {Environment.NewLine}");

                            string Rtn_ArchivoNombre = $"{iPaquete.IdPaquete}.zip";
                            // Builds the path as folder\IdPaquete.zip, for example
                            // ...\abc123\abc123_01.zip; File.Create overwrites a zip left there by
                            // an earlier run.
                            string txtFileName = $"{PathDownladSolicitud}\\{Rtn_ArchivoNombre}";
                            using (FileStream fs = File.Create(txtFileName))
                            {
                                //Escribir binarios en disco duro
                                zipContent.CopyTo(fs);
                            }

                            // An entry is added only after the zip has been written, so each item
                            // in the result points to a file that exists.
                            iLstDownload.Add(new CLS_DescargaInfo
                            {
                                CodEstatus = respuesta.CodEstatus,
                                Mensaje = respuesta.Mensaje,
                                IdPaquete = iPaquete.IdPaquete,
                                IdSolicitud = SolicitudInfo.IdSolicitud,
                                RFCSolicitante = SolicitudInfo.RFCSolicitante,
                                NombreZip = Rtn_ArchivoNombre,
                                RutaZip = txtFileName
                            });
                        }
                        // Lets the Windows Forms message loop run between packages so the UI stays
                        // responsive during a long download on the UI thread.
                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                        ErrorMssgOutput += ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches the setup failures (no verification, no packages, PFX or folder errors);
                // the list is then empty.
                ErrorMssgOutput += ex.Message;
            }
            return iLstDownload;
        }
        /// <summary>
        /// Downloads the single package iPaquete, using the same steps as one pass of
        /// DownloadFromSWSAT's loop, and does not read the stored verification. On any failure it
        /// appends the message to ErrorMssgOutput and returns the blank CLS_DescargaInfo created at
        /// the start, never null, so callers should check a field such as RutaZip to tell whether
        /// the download worked.
        /// </summary>
        public static CLS_DescargaInfo DownloadFromSWSATOneByOne(ref CLS_SolicitudInfo SolicitudInfo, string PathDownload, ref string ErrorMssgOutput, CLS_PaqueteInfo iPaquete)
        {
            CLS_DescargaInfo iDownload = new CLS_DescargaInfo();

            try
            {
                FileNamePfX = GetOrCreatePFX();
                // Uses the same per-request folder rule as DownloadFromSWSAT, so zips from both
                // methods end up in the same place.
                string PathDownladSolicitud = Path.Combine(PathDownload, SolicitudInfo.IdSolicitud);
                if (!Directory.Exists(PathDownladSolicitud))
                    Directory.CreateDirectory(PathDownladSolicitud);

                DescargaMasivaTercerosServiceClient descargaMasivaTercerosServiceClient = new DescargaMasivaTercerosServiceClient();
                RespuestaDescargaMasivaTerceros respuesta = null;
                try
                {
                    // The token and the signature are built only after GetOrCreatePFX has set
                    // FileNamePfX and PasswordPfx above.
                    string token = GetToken(FileNamePfX, PasswordPfx);

                    PeticionDescargaMasivaTerceros peticionDescarga = new PeticionDescargaMasivaTerceros()
                    {
                        IdPaquete = iPaquete.IdPaquete,
                        RfcSolicitante = SolicitudInfo.RFCSolicitante,
                        Signature = SignatureDownloader(FileNamePfX, PasswordPfx)
                    };

                    using (OperationContextScope scope = new OperationContextScope(descargaMasivaTercerosServiceClient.InnerChannel))
                    {
                        HttpRequestMessageProperty requestMessage = new HttpRequestMessageProperty();
                        requestMessage.Headers["Authorization"] = "WRAP access_token=\"" + token + "\"";
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = requestMessage;

                        Stream zipContent = null;
                        respuesta = descargaMasivaTercerosServiceClient.Descargar(peticionDescarga, out zipContent);
                        if (respuesta == null)
                            throw new Exception($"No se pudo obtener respuesta del IdPaquete {iPaquete.IdPaquete}|{Environment.NewLine}");

                        if (zipContent == null)
                            throw new Exception($"No se pudo obtener el archivo zip del IdPaquete {iPaquete.IdPaquete}|{Environment.NewLine}");

                        // The status rule is the same as in the batch method: anything other than
                        // "5000" throws, and no file is written.
                        if (respuesta.CodEstatus != "5000")
                            throw new Exception($"No se pudo obtener el IdPaquete {iPaquete.IdPaquete}.{Environment.NewLine} CodEstatus:{respuesta.CodEstatus} {Environment.NewLine} Mensaje:{respuesta.Mensaje}| {Environment.NewLine}");

                        string Rtn_ArchivoNombre = $"{iPaquete.IdPaquete}.zip";
                        string txtFileName = $"{PathDownladSolicitud}\\{Rtn_ArchivoNombre}";
                        using (FileStream fs = File.Create(txtFileName))
                        {
                            //Escribir binarios en disco duro
                            zipContent.CopyTo(fs);
                        }

                        // The blank default object is replaced only after the zip is on disk, so
                        // the fields are filled only when the download succeeded.
                        iDownload = new CLS_DescargaInfo
                        {
                            CodEstatus = respuesta.CodEstatus,
                            Mensaje = respuesta.Mensaje,
                            IdPaquete = iPaquete.IdPaquete,
                            IdSolicitud = SolicitudInfo.IdSolicitud,
                            RFCSolicitante = SolicitudInfo.RFCSolicitante,
                            NombreZip = Rtn_ArchivoNombre,
                            RutaZip = txtFileName
                        };
                    }
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // The inner catch handles service and file errors for the package, and the
                    // outer one handles PFX and folder errors; both append to the same output
                    // string.
                    ErrorMssgOutput += ex.Message;
                }
            }
            catch (Exception ex)
            {
                ErrorMssgOutput += ex.Message;
            }
            return iDownload;
        }
        /// <summary>
        /// Builds the same certificate-based signature block for the Downloader proxy's own types;
        /// it is called once for each package.
        /// </summary>
        public static AuditaNET.Downloader.SignatureType SignatureDownloader(string path, string password)
        {
            X509Certificate2 cert = new X509Certificate2(path, password, X509KeyStorageFlags.DefaultKeySet);

            AuditaNET.Downloader.SignatureType signatureObject = new AuditaNET.Downloader.SignatureType();

            signatureObject.SignedInfo = new AuditaNET.Downloader.SignedInfoType();
            signatureObject.SignedInfo.CanonicalizationMethod = new AuditaNET.Downloader.CanonicalizationMethodType();
            signatureObject.SignedInfo.CanonicalizationMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.SignatureMethod = new AuditaNET.Downloader.SignatureMethodType();
            signatureObject.SignedInfo.SignatureMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference = new AuditaNET.Downloader.ReferenceType();
            signatureObject.SignedInfo.Reference.DigestMethod = new AuditaNET.Downloader.DigestMethodType();
            signatureObject.SignedInfo.Reference.DigestMethod.Algorithm = "Algorithm";

            signatureObject.SignedInfo.Reference.DigestValue = cert.GetCertHash();
            signatureObject.SignatureValue = cert.GetPublicKey();

            signatureObject.KeyInfo = new AuditaNET.Downloader.KeyInfoType();
            signatureObject.KeyInfo.X509Data = new AuditaNET.Downloader.X509DataType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial = new AuditaNET.Downloader.X509IssuerSerialType();
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509IssuerName = cert.IssuerName.Name;
            signatureObject.KeyInfo.X509Data.X509IssuerSerial.X509SerialNumber = cert.GetSerialNumberString();
            signatureObject.KeyInfo.X509Data.X509Certificate = cert.RawData;

            return signatureObject;


        }
        /// <summary>
        /// Loads the certificate from the PFX, attaches it as the client's certificate and returns
        /// the token string from the authentication service's Autentica call. No token is cached,
        /// so each call opens a new authentication exchange; a wrong password or a bad path throws
        /// from the X509Certificate2 constructor.
        /// </summary>
        public static string GetToken(string FileName, string Pass)
        {
            AutenticacionClient oAutenticacionClient = new AutenticacionClient();

            X509Certificate2 cert = new X509Certificate2(FileName, Pass, X509KeyStorageFlags.DefaultKeySet);
            oAutenticacionClient.ClientCredentials.ClientCertificate.Certificate = cert;
            return oAutenticacionClient.Autentica();
        }
        /// <summary>
        /// Returns the path of a PFX made from the stored certificate and private key, and sets
        /// PasswordPfx as a side effect. The PFX is kept in a Temp folder under the current
        /// directory and named after the stored certificate file name without dots, so "fiel.cer"
        /// gives PFX_fielcer.pfx. An existing file with that name is reused without being rebuilt,
        /// so replacing the key but keeping the certificate file name reuses the old PFX. Any
        /// failure is thrown again with a "GetOrCreatePFX: " prefix.
        /// </summary>
        public static string GetOrCreatePFX()
        {
            try
            {
                CLS_FielTemporalInfo FIEL = null;
                // Without stored certificate data nothing else can run, so a null result stops the
                // method here.
                FIEL = new CLS_FielTemporal_BAL().GetFIELInfo();
                if (FIEL == null)
                    throw new Exception("No fué posible obtener la FIEL");

                string Pass = FIEL.ClavePrivada;
                string RFC = FIEL.RFC;

                // The folder depends on Environment.CurrentDirectory, so a change of working
                // directory leads to a different cache folder and a new PFX.
                string PathPfx = System.IO.Path.Combine(System.Environment.CurrentDirectory, "Temp");

                if (!System.IO.Directory.Exists(PathPfx))
                    System.IO.Directory.CreateDirectory(PathPfx);

                // The attachment lookups use the id of the book "Aud_FielTemporal" together with
                // the stored record's Id, reading the field names "RutaCertificado" and "RutaKey".
                Guid BookId = new CLS_Book().GetBook("Aud_FielTemporal").Id;
                CLS_FileFieldAttachmentBAL cLS_FileFieldAttachmentBAL = new CLS_FileFieldAttachmentBAL();


                string RutaCer = cLS_FileFieldAttachmentBAL.GetFileName(BookId, "E", FIEL.Id, "RutaCertificado");
                string DataFileName = $"PFX_{RutaCer.Replace(".", String.Empty)}.pfx";
                string DataFilePath = System.IO.Path.Combine(PathPfx, DataFileName);

                // The bytes are read from storage and converted only when no cached PFX exists,
                // which saves that work on repeated calls.
                if (!File.Exists(DataFilePath))
                {
                    byte[] DataCert = cLS_FileFieldAttachmentBAL.GetFileData(BookId, "E", FIEL.Id, "RutaCertificado");
                    byte[] DataKey = cLS_FileFieldAttachmentBAL.GetFileData(BookId, "E", FIEL.Id, "RutaKey");

                    // CerKey2Pfx returns null on any error, such as a wrong password or bytes that
                    // cannot be parsed; that null becomes the readable exception below.
                    byte[] Pfx = CerKey2Pfx(DataCert, DataKey, Pass);

                    if (Pfx != null)
                        CLS_FileAccess.WriteFile(DataFilePath, Pfx);
                    else
                        throw new Exception("No fue posible generar el PFX. Favor de revisar sus archivos de fiel, y que la contraseña sea correcta.");
                }

                // The same password opens the private key and protects the PFX, so GetToken and
                // the signature builders can open the file with PasswordPfx.
                PasswordPfx = Pass;
                return DataFilePath;
            }
            catch (Exception ex)
            {
                throw new Exception($"GetOrCreatePFX: {ex.Message}");
            }
        }
        /// <summary>
        /// Combines a DER certificate and a password-encrypted private key into PKCS#12 bytes
        /// protected by keyPass, using BouncyCastle. Returns null instead of throwing on any error,
        /// for example a wrong keyPass when the key is decrypted.
        /// </summary>
        public static byte[] CerKey2Pfx(byte[] DataCer, byte[] DataKey, string keyPass)
        {
            try
            {
                byte[] rtnPFX = null;
                X509Certificate2 objCer = new X509Certificate2(DataCer);
                // The key is decrypted with keyPass through BouncyCastle's
                // PrivateKeyFactory.DecryptKey, read from a MemoryStream over the key bytes.
                AsymmetricKeyParameter privKey = PrivateKeyFactory.DecryptKey(keyPass.ToCharArray(), new MemoryStream(DataKey));
                // The .NET certificate is converted into a BouncyCastle certificate because
                // Pkcs12Store takes BouncyCastle certificate entries.
                var x509 = new Org.BouncyCastle.X509.X509Certificate(DotNetUtilities.FromX509Certificate(objCer).CertificateStructure);
                // The chain holds only the end certificate; no issuer certificates are added.
                var chain = new X509CertificateEntry[1];
                chain[0] = new X509CertificateEntry(x509);

                Pkcs12Store store = new Pkcs12Store();
                // The key and its one-certificate chain are stored under an empty alias as the
                // only entry of the store.
                store.SetKeyEntry("", new AsymmetricKeyEntry(privKey), chain);

                using (var stream = new MemoryStream())
                {
                    // The store is saved with the same password used to decrypt the key;
                    // SecureRandom supplies the random values the PKCS#12 encoding needs.
                    store.Save(stream, keyPass.ToCharArray(), new SecureRandom());
                    rtnPFX = stream.ToArray();
                }
                // The saved bytes are re-encoded with definite-length encoding before they are
                // returned, using the same password.
                return Pkcs12Utilities.ConvertToDefiniteLength(rtnPFX, keyPass.ToCharArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the window title "text|[code]" and, when a window with exactly that title already
        /// exists, activates it and returns String.Empty; otherwise it returns the title. For
        /// example ("Descargas", "7") gives "Descargas|[7]". When no process named "Auditanet" is
        /// running, the loop body never runs and the title is returned.
        /// </summary>
        public string CreateTagForm(string _TextForm, string code)
        {
            string _Text = $"{_TextForm}|[{code}]";
            //busqueda de la aplicación
            Process[] processes = Process.GetProcessesByName("Auditanet");
            foreach (Process p in processes)
            {
                // The search matches the window title only; the class name is passed as null, and
                // 0 means no window has that title.
                int WindowHndle = FindWindow(null, _Text);
                if (WindowHndle != 0)
                {
                    // 9 is the Win32 restore command for ShowWindow, which restores a minimized
                    // window; errors from the native calls are ignored so that the method still
                    // reports the window as found.
                    try
                    {
                        //Posicionar para que tenga el foco
                        SetForegroundWindow(WindowHndle);
                        //mostrar ventana
                        ShowWindow((IntPtr)WindowHndle, 9);
                    }
                    catch { }
                    // An empty result tells the caller that a window with this title is already
                    // open and has been brought to the front.
                    return string.Empty;
                }
            }
            // A non-empty result is the title the caller can use for a new window.
            return _Text;
        }
    }
}
