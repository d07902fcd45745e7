/*
 * Automates a browser session against the tax portal's electronic-accounting query pages, then
 * downloads and imports the result files. IniteFirmaLogin loads the stored certificate, key,
 * password and RFC, writes the certificate and key to a Temp folder, and opens the portal in a
 * hidden WebBrowser. SATWebBrowser_DocumentCompleted then advances through the SATStep states
 * until the signing method injects and submits a signed token. Search fills the query form, polls
 * the page and turns the result table into DataTable rows. DownloadFiles fetches each row's zip
 * with the session cookie and hands the same table to Import, which unzips each file and stores
 * balance or catalogue XML through the business layer. Most of the state is in static members, so
 * every instance shares one browser, one set of credentials and one set of search criteria.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using mshtml;
using System.IO;
using LORVAVEX.MINETRA.WinForms;
using DevExpress.XtraSplashScreen;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.CLS_Files;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.ContabilidadElectronica;
using LORVAVEX.MINETRA.CoreFoundation.wFlow.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.WinForms.Classes;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.PROCNASA.BackgroundTask;
using System.Xml.Serialization;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ContabilidadElectronica;
using LORVAVEX.MINETRA.CoreFoundation.BusinessLayer;
using System.Data;
using CFDLib;
using DevExpress.XtraEditors;
using Ionic.Zip;

namespace AuditaNET.Classes
{
	public class CLS_SATContabilidadElectronica
	{
		/// <summary>
		/// The numeric values match TipoBusqueda: NoFolio is 0 and Criterio is 1.
		/// </summary>
		public enum SATType { NoFolio, Criterio }

		/// <summary>
		/// Portal addresses. The four download templates contain the token &lt;FOLIO&gt;, which
		/// getResultsDataTable replaces with the folio text from cell 6 of each result row.
		/// </summary>
		public class SATLinks
		{
			public const String MainPage = "https://ceportalconsultaextprod.clouda.sat.gob.mx/";
			public const String PortalSATeFirma = "https://login.siat.sat.gob.mx/nidp/wsfed/ep?id=anualesfielcontribmorales&sid=0";
			public const String LogoutLink = "https://ceportalenvioprod.clouda.sat.gob.mx/Logout.aspx?wa=wsignoutcleanup1.0&wreply=https://login.siat.sat.gob.mx/nidp/wsfed/loreply";
			public const String LogoutPageRedirect = "https://www.sat.gob.mx/home";
			public const String ExpirePage = "";
			public const String DownloadXML = "https://ceportalconsultaextprod.clouda.sat.gob.mx/ConsultaAcuses/VerXML?folio=<FOLIO>";
			public const String DownloadPDFAcuseRecepcion = "https://ceportalconsultaextprod.clouda.sat.gob.mx/ConsultaAcuses/VerAcuseRecepcion?folio=<FOLIO>&desdeSL=true";
			public const String DownloadPDFAcuseProcesamiento = "https://ceportalconsultaextprod.clouda.sat.gob.mx/ConsultaAcuses/VerAcuseProcesamiento?folio=<FOLIO>&idEstatus=2&desdeSL=true";
			public const String DownloadSelloDigital = "https://ceportalconsultaextprod.clouda.sat.gob.mx/ConsultaAcuses/VerSelloDigital?folio=<FOLIO>";
		}

		/// <summary>
		/// Element ids and names on the portal's query form. Search uses the same ids as literal
		/// strings rather than these constants, so editing a constant here does not change what
		/// Search touches.
		/// </summary>
		public class Controls
		{
			public const string NoFolioId = "txtNoFolio";
			public const string NoFolioName = "txtNoFolio";

			public const string CHKNoFolioId = "rdoNoFolio";
			public const string CHKNoFolioName = "radio";

			public const string CHKCriteriosId = "rdoCriterios";

			public const string AnioId = "ddlAnio";
			public const string AnioName = "Anio";

			public const string MesInicioId = "ddlMesInicio";
			public const string MesInicioName = "MesInicio";

			public const string MesFinId = "ddlMesFin";
			public const string MesFinName = "MesFin";

			public const string MotivoId = "ddlMotivo";
			public const string MotivoName = "TipoPoliza";

			public const string TipoArchivoId = "ddlTipoArchivo";
			public const string TipoArchivoName = "TipoArchivo";

			public const string EstatusId = "ddlEstatus";
			public const string EstatusName = "Estatus";

			public const string TipoEnvioId = "ddlTipoEnvio";
			public const string TipoEnvioName = "TipoEnvio";

			public const string BotonBuscarId = "btnBuscar";
			public const string BotonBuscarName = "Buscar";

			public const string BotonEFirma = "buttonFiel";
		}

		/// <summary>
		/// Search criteria shared by all instances. The caller sets them before calling Search, and
		/// Search reads them only when it fills the form.
		/// </summary>
		public static string NoFolio { get; set; }
		public static int Anio { get; set; }
		public static Int32 MesInicial { get; set; }
		public static Int32 MesFinal { get; set; }
		public static Int32 Motivo { get; set; }
		public static Int32 Estatus { get; set; }
		public static Int32 TipoEnvio { get; set; }
		/// <summary>
		/// Search compares this with (int)SATType.NoFolio. Zero selects the folio field and any
		/// other value selects the criteria dropdowns.
		/// </summary>
		public static Int32 TipoBusqueda { get; set; } //0: Por No. Folio, 1: Por criterios

		/// <summary>
		/// Both are created lazily by MessageToSplash. frm is the owner window that the wait form
		/// needs.
		/// </summary>
		DevExpress.XtraSplashScreen.SplashScreenManager splash;
		Form frm;

		/// <summary>
		/// Each new instance replaces the shared static browser with a fresh one wired to this
		/// instance's DocumentCompleted handler. The instance created last is therefore the one
		/// that reacts to page loads.
		/// </summary>
		public CLS_SATContabilidadElectronica()
		{
			HideSATWebBrowser = new WebBrowser();
			HideSATWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SATWebBrowser_DocumentCompleted);
			HideSATWebBrowser.ScriptErrorsSuppressed = true;
		}

		#region FIEL
		
		/// <summary>
		/// Filled by LoadData and DownloadCerKey, read by both eFirmaLogin overloads, and the two
		/// file paths are cleared from disk by DeleteCerKey.
		/// </summary>
		static String CertificatePath;
		static String KeyPath;
		static String Password;
		static String RFC;
		public static string CurrentLink { get; set; }
		
		/// <summary>
		/// Login and eFirma drive SATWebBrowser_DocumentCompleted. TryLogin, Main and Logout are
		/// set or declared so that later page loads fall through the switch without action.
		/// </summary>
		public enum SATStep { Login,  eFirma, TryLogin, Main, SearchFinished, SearchFailed, OnlyRefresh, None, Logout}
		public static CLS_SATContabilidadElectronica.SATStep CurrentStep { get; set; }

		public enum ProcessStep { Search, Download, Import}
		public static CLS_SATContabilidadElectronica.ProcessStep CurrentProcessStep { get; set; }
		public static int progress { get; set; }

		/// <summary>
		/// Static, so it is shared by every instance. IniteFirmaLogin replaces it, and the signing
		/// method and DocumentCompleted always work on the current one.
		/// </summary>
		public static WebBrowser HideSATWebBrowser { get; set; }
		public static Boolean LoginComplete { get; set; }
		public Boolean isLoginComplete { get; set; }
		public static Boolean isSessionExpired { get; set; }

		public static Boolean IsAuto { get; set; }

		/// <summary>
		/// This is a Windows Forms timer, which ticks only while messages are pumped. That is why
		/// the Search loop calls Application.DoEvents.
		/// </summary>
		static Timer WaitTimer { get; set; }
		public static Boolean TimeOutExpired { get; set; }

		public static String Message { get; set; }

		public static List<Int32> currentFilesDownload { get; set; }

		public static string TipoArchivos { get; set; }

		/// <summary>
		/// Fired once per timeout. It stops the timer and raises the flag that ends the Search
		/// polling loop.
		/// </summary>
		static void WaitTimer_Tick(object sender, EventArgs e)
		{
			EndWait();
			TimeOutExpired = true;
		}

		/// <summary>
		/// Creates the timer and its handler only on the first call, so repeated calls do not
		/// attach duplicate Tick handlers. Each call restarts a 60-second window and clears the
		/// timeout flag.
		/// </summary>
		public static void StartWait()
		{
			if (WaitTimer == null)
			{
				WaitTimer = new Timer();
				WaitTimer.Tick += new EventHandler(WaitTimer_Tick);
			}

			WaitTimer.Interval = 60000;
			WaitTimer.Start();

			TimeOutExpired = false;
		}

		/// <summary>
		/// Needs StartWait to have run at least once, because WaitTimer stays null until then.
		/// </summary>
		public static void EndWait()
		{
			WaitTimer.Stop();
		}

		/// <summary>
		/// Loads the stored FIEL record, keeps its password and RFC in the static fields, and
		/// writes the .cer and .key attachments to disk. Every failure is rethrown with the
		/// "LoadData: " prefix added to the inner message.
		/// </summary>
		public static void LoadData()
		{
			try
			{
				CLS_FielTemporalInfo fielTemporaInfo = null;

				// Any failure of the lookup is replaced by a fixed message, so the original error
				// text is not passed on.
				try
				{
					fielTemporaInfo = new CLS_FielTemporal_BAL().GetFIELInfo();
				}
				catch
				{
					throw new Exception("No fue posible obtener la FIEL");
				}


				if (fielTemporaInfo != null)
				{
					CLS_SATContabilidadElectronica.Password = fielTemporaInfo.ClavePrivada;
					CLS_SATContabilidadElectronica.RFC = fielTemporaInfo.RFC;

					// Password and RFC are assigned before the files are written. If writing
					// fails, they stay set even though this method throws.
					if (!CLS_SATContabilidadElectronica.DownloadCerKey(fielTemporaInfo))
					{
						throw new Exception("No fue posible obtener los archivos necesarios para el inicio de sesión (.cer, .key)");
					}
				}
				else
				{
					throw new Exception("No fue posible obtener la FIEL");
				}
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("LoadData: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Writes the certificate and key attachments of the given FIEL record into a Temp folder
		/// under the current directory, and stores their full paths in CertificatePath and KeyPath.
		/// Any exception is swallowed and reported as false.
		/// </summary>
		static Boolean DownloadCerKey(CLS_FielTemporalInfo Fiel) 
        {
			try
			{
				String tempPath = Path.Combine(Environment.CurrentDirectory, "Temp");
				if (!Directory.Exists(tempPath)) Directory.CreateDirectory(tempPath);

				CLS_Book cbook = new CLS_Book();
				CLS_BookInfo cbookinfo = new CLS_BookInfo();
				// The attachments are looked up by this book's id, the record id and the field
				// name. The same BAL instance serves both the certificate and the key.
				cbookinfo = cbook.GetBook("Aud_FielTemporal");

				CLS_FileFieldAttachmentBAL balCert = new CLS_FileFieldAttachmentBAL();
				String fileName = balCert.GetFileName(cbookinfo.Id, "E", Fiel.Id, "RutaCertificado");
				byte[] data = balCert.GetFileData(cbookinfo.Id, "E", Fiel.Id, "RutaCertificado");

				CertificatePath = Path.Combine(tempPath, fileName);
				CLS_FileAccess.WriteFile(CertificatePath, data);


				CLS_FileFieldAttachmentBAL balKey = balCert;
				String fileNameK = balKey.GetFileName(cbookinfo.Id, "E", Fiel.Id, "RutaKey");
				byte[] dataK = balKey.GetFileData(cbookinfo.Id, "E", Fiel.Id, "RutaKey");

				KeyPath = Path.Combine(tempPath, fileNameK);
				CLS_FileAccess.WriteFile(KeyPath, dataK);

				return true;
			}
            catch
            {
				return false;
            }
        }

		/// <summary>
		/// Reads the whole file into an array sized from the stream length. Used to load the
		/// certificate bytes for X509Certificate2.Import.
		/// </summary>
		internal static byte[] ReadFile(string fileName)
		{
			FileStream f = new FileStream(fileName, FileMode.Open, FileAccess.Read);

			int size = (int)f.Length;

			byte[] data = new byte[size];

			size = f.Read(data, 0, size);

			f.Close();

			return data;
		}

		/// <summary>
		/// Removes the temporary certificate and key, skipping a path that is empty or whose file
		/// is already gone. Callers run it after a successful login and on every login failure.
		/// </summary>
		void DeleteCerKey()
		{
			try
			{
				if (!String.IsNullOrEmpty(CLS_SATContabilidadElectronica.CertificatePath))
				{
					if (File.Exists(CLS_SATContabilidadElectronica.CertificatePath)) File.Delete(CLS_SATContabilidadElectronica.CertificatePath);
				}

				if (!String.IsNullOrEmpty(CLS_SATContabilidadElectronica.KeyPath))
				{
					if (File.Exists(CLS_SATContabilidadElectronica.KeyPath)) File.Delete(CLS_SATContabilidadElectronica.KeyPath);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("DeleteCerKey: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Starts the automatic login. It sets IsAuto, replaces the browser, loads the credentials
		/// and opens the main page in the Login step. The rest of the login happens in
		/// DocumentCompleted as each page finishes loading.
		/// </summary>
		public void IniteFirmaLogin()
		{
			try
			{
				IsAuto = true;

				HideSATWebBrowser = new WebBrowser();
				HideSATWebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(SATWebBrowser_DocumentCompleted);

				// IsAuto was set to true just above, so this branch always runs here.
				if (IsAuto)
				{
					this.MessageToSplash("Por favor espere un momento...", "Obteniendo FIEL");

					CLS_SATContabilidadElectronica.LoadData();

					this.MessageToSplash("Por favor espere un momento...", "Accediendo al portal del SAT");
				}


				CLS_SATContabilidadElectronica.CurrentStep = CLS_SATContabilidadElectronica.SATStep.Login;

				HideSATWebBrowser.Navigate(SATLinks.MainPage);
			}
			catch (Exception ex)
			{
				// The temporary key files are deleted before the error is passed up, so a failed
				// start leaves no certificate or key in Temp.
				DeleteCerKey();
				throw new Exception(String.Format("IniteFirmaLogin: {0}", ex.Message));
			}
		}

		/// <summary>
		/// Called from DocumentCompleted in the eFirma step. On success it deletes the key files,
		/// waits 5 seconds, switches to the Main step, reloads the main page and calls
		/// Application.ExitThread, which ends the message loop of the calling thread.
		/// </summary>
		public void Login()
        {
			try
			{
				// The instance eFirmaLogin never returns false: it either returns true or throws.
				// In practice the catch below handles every failure path.
				if (!eFirmaLogin())
				{
					LoginComplete= false;
					isLoginComplete= false;
				}
				else
				{
					DeleteCerKey();
					this.MessageToSplash("Por favor espere un momento...", "Sesión Inciada correctamente");

					System.Threading.Thread.Sleep(5000);
					Application.DoEvents();

					Console.WriteLine("Sesión iniciada correctamente");

                    CLS_SATContabilidadElectronica.CurrentStep = CLS_SATContabilidadElectronica.SATStep.Main;
					HideSATWebBrowser.Navigate(SATLinks.MainPage);

					Application.ExitThread();
				}

			}
			catch (Exception ex)
			{
				Message = ex.Message;
				DeleteCerKey();
				throw new Exception(String.Format("IniteFirmaLogin: {0}", ex.Message));
			}

		}
        
        /// <summary>
        /// Same login sequence as the instance overload, but it works on the browser passed in and
        /// sets only the static LoginComplete flag.
        /// </summary>
        public static bool eFirmaLogin(WebBrowser pSATWebBrowser)
        {
			try
			{
				if (!File.Exists(CertificatePath))
					throw new Exception(String.Format("No existe el cerificado en la ruta: {0}", CertificatePath));

				if (!File.Exists(KeyPath))
					throw new Exception(String.Format("No existe la clave privada en la ruta: {0}", KeyPath));

				if (String.IsNullOrEmpty(Password.Trim()))
					throw new Exception("No se ha especificado la contraseña de clave privada");

				if (String.IsNullOrEmpty(RFC.Trim()))
					throw new Exception("No se ha especificado el RFC");

				if (System.IO.Path.GetExtension(CertificatePath).ToUpper() != ".CER")
					throw new Exception("El certificado no es válido, se requiere un archivo *.cer");

				if (System.IO.Path.GetExtension(KeyPath).ToUpper() != ".KEY")
					throw new Exception("El certificado no es válido, se requiere un archivo *.key");

				X509Certificate2 x509 = new X509Certificate2();

				byte[] cer = ReadFile(CertificatePath);

				x509.Import(cer);

				// The serial number bytes are read as ASCII characters, and the loop below
				// prepends each one, which reverses their order. The reversed text is the serial
				// that goes into the signed string.
				string sAsc = System.Text.Encoding.ASCII.GetString(x509.GetSerialNumber());

				string numSAT = string.Empty;
				foreach (char caracter in sAsc)
				{
					numSAT = string.Format("{0}{1}", caracter, numSAT);
				}


				// The string to sign is "token|RFC|serial", where the token is read from the
				// page's tokenuuid field. It is signed with the key file and its password.
				string lcToken = pSATWebBrowser.Document.GetElementById("tokenuuid").GetAttribute("value");
				string lccCadena = string.Format("{0}|{1}|{2}", lcToken, CLS_SATContabilidadElectronica.RFC, numSAT);
				CLS_Opensslkey lofirmaf = new CLS_Opensslkey();
				string lcFirma = lofirmaf.SignString(CLS_SATContabilidadElectronica.KeyPath, CLS_SATContabilidadElectronica.Password, lccCadena);

				// The injected function Base64-encodes the signed string and the signature, joins
				// them with "#", encodes the result again, writes it to the token field and
				// submits certform. It relies on a Base64 object that the page must already
				// define.
				string scriptFirma = string.Empty;
				scriptFirma += "function FirmaGenerica() {";
				scriptFirma += string.Format("    var co = \"{0}\";", lccCadena);
				scriptFirma += string.Format("    var laFirma = Base64.encode(\"{0}\");", lcFirma);
				scriptFirma += string.Format("    var token = Base64.encode(Base64.encode(co) + \"#\" + laFirma);");
				scriptFirma += string.Format("    document.getElementById(\"token\").value = token;");
				scriptFirma += string.Format("    document.getElementById(\"certform\").submit();");
				scriptFirma += "}";

				HtmlElement head = pSATWebBrowser.Document.GetElementsByTagName("head")[0];
				HtmlElement scriptEl = pSATWebBrowser.Document.CreateElement("script");

				IHTMLScriptElement el = (IHTMLScriptElement)scriptEl.DomElement;
				el.type = "text/javascript";
				el.text = scriptFirma;

				head.AppendChild(scriptEl);

				// The expiry date is formatted with "U" (full date and time in universal time) and
				// parsed back, then compared with the local clock. The same value is sent to the
				// fert field as twelve digits yyMMddHHmmss followed by "Z".
				DateTime fechaHoraVencimiento = Convert.ToDateTime(x509.GetExpirationDateString());

				string fechaCadena = fechaHoraVencimiento.ToString("U");
				DateTime fechaHoraVencimientoUniversalTime = Convert.ToDateTime(fechaCadena);
				string fechaVencimiento = String.Format("{0}Z", fechaHoraVencimientoUniversalTime.ToString("yyMMddHHmmss"));

				// This check runs before InvokeScript, so an expired certificate throws without
				// the form ever being submitted.
				if (fechaHoraVencimientoUniversalTime < DateTime.Now)
					throw new Exception("No se puede iniciar sesión: E.FIRMA Vencida");


				pSATWebBrowser.Document.GetElementById("fert").SetAttribute("value", fechaVencimiento);
				pSATWebBrowser.Document.InvokeScript("FirmaGenerica");

				// Only the page state right after the synchronous submit call is inspected. A
				// revoked signature is detected by the exact text inside divError.
				HtmlElement divError = pSATWebBrowser.Document.GetElementById("divError");

				if (divError != null)
					if (divError.OuterHtml.Contains("E.FIRMA está revocada"))
						throw new Exception("No se puede acceder al aplicativo porque su E.FIRMA está revocada.");

				LoginComplete = true;

				return true;

			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("Login_eFirmaSAT: {0}", ex.Message));
			}
        }




		/// <summary>
		/// Checks the files, password, RFC and extensions, then builds the signature, injects and
		/// runs the submit script on the shared hidden browser, and sets both login flags. Every
		/// failure is rethrown with the "Login_eFirmaSAT: " prefix.
		/// </summary>
		public Boolean eFirmaLogin()
		{
			try
			{
				if (!File.Exists(CLS_SATContabilidadElectronica.CertificatePath))
					throw new Exception(String.Format("No existe el cerificado en la ruta: {0}", CertificatePath));

				if (!File.Exists(CLS_SATContabilidadElectronica.KeyPath))
					throw new Exception(String.Format("No existe la clave privada en la ruta: {0}", KeyPath));

				// Password and RFC must already be set by LoadData. If they are null, Trim throws,
				// and the exception is rethrown with the same prefix.
				if (String.IsNullOrEmpty(CLS_SATContabilidadElectronica.Password.Trim()))
					throw new Exception("No se ha especificado la contraseña de clave privada");

				if (String.IsNullOrEmpty(CLS_SATContabilidadElectronica.RFC.Trim()))
					throw new Exception("No se ha especificado el RFC");

				if (System.IO.Path.GetExtension(CertificatePath).ToUpper() != ".CER")
					throw new Exception("El certificado no es válido, se requiere un archivo *.cer");

				if (System.IO.Path.GetExtension(KeyPath).ToUpper() != ".KEY")
					throw new Exception("El certificado no es válido, se requiere un archivo *.key");

				X509Certificate2 x509 = new X509Certificate2();

				byte[] cer = ReadFile(CertificatePath);

				x509.Import(cer);

				// Reverses the ASCII characters of the serial number, as in the static overload,
				// so the two must be kept in step.
				string sAsc = System.Text.Encoding.ASCII.GetString(x509.GetSerialNumber());

				string numSAT = string.Empty;
				foreach (char caracter in sAsc)
				{
					numSAT = string.Format("{0}{1}", caracter, numSAT);
				}


				string lcToken = HideSATWebBrowser.Document.GetElementById("tokenuuid").GetAttribute("value");
				string lccCadena = string.Format("{0}|{1}|{2}", lcToken, CLS_SATContabilidadElectronica.RFC, numSAT);
				CLS_Opensslkey lofirmaf = new CLS_Opensslkey();
				string lcFirma = lofirmaf.SignString(CLS_SATContabilidadElectronica.KeyPath, CLS_SATContabilidadElectronica.Password, lccCadena);

				string scriptFirma = string.Empty;
				scriptFirma += "function FirmaGenerica() {";
				scriptFirma += string.Format("    var co = \"{0}\";", lccCadena);
				scriptFirma += string.Format("    var laFirma = Base64.encode(\"{0}\");", lcFirma);
				scriptFirma += string.Format("    var token = Base64.encode(Base64.encode(co) + \"#\" + laFirma);");
				scriptFirma += string.Format("    document.getElementById(\"token\").value = token;");
				scriptFirma += string.Format("    document.getElementById(\"certform\").submit();");
				scriptFirma += "}";

				HtmlElement head = CLS_SATContabilidadElectronica.HideSATWebBrowser.Document.GetElementsByTagName("head")[0];
				HtmlElement scriptEl = CLS_SATContabilidadElectronica.HideSATWebBrowser.Document.CreateElement("script");

				IHTMLScriptElement el = (IHTMLScriptElement)scriptEl.DomElement;
				el.type = "text/javascript";
				el.text = scriptFirma;

				head.AppendChild(scriptEl);

				// Universal-time round trip of the expiry date, followed by the expiry check. The
				// check throws before the script is invoked.
				DateTime fechaHoraVencimiento = Convert.ToDateTime(x509.GetExpirationDateString());

				string fechaCadena = fechaHoraVencimiento.ToString("U");
				DateTime fechaHoraVencimientoUniversalTime = Convert.ToDateTime(fechaCadena);
				string fechaVencimiento = String.Format("{0}Z", fechaHoraVencimientoUniversalTime.ToString("yyMMddHHmmss"));

				if (fechaHoraVencimientoUniversalTime < DateTime.Now)
					throw new Exception("No se puede iniciar sesión: E.FIRMA Vencida");


				HideSATWebBrowser.Document.GetElementById("fert").SetAttribute("value", fechaVencimiento);
				HideSATWebBrowser.Document.InvokeScript("FirmaGenerica");

				HtmlElement divError = CLS_SATContabilidadElectronica.HideSATWebBrowser.Document.GetElementById("divError");

				if (divError != null)
					if (divError.OuterHtml.Contains("E.FIRMA está revocada"))
						throw new Exception("No se puede acceder al aplicativo porque su E.FIRMA está revocada.");

				LoginComplete = true;
				isLoginComplete = true;
				return true;

			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("Login_eFirmaSAT: {0}", ex.Message));
			}
		}

        #endregion

		public static DataTable FormatTable() 
		{
			DataTable dt = new DataTable();
			string[] Columns = { "No", "Periodo", "Motivo", "TipoArchivo", "TipoEnvio", "NombreArchivo", "Folio", "Fecha", "Estatus", "Ver", "\u00ADResultados", "\u00ADXML", "\u00ADSelloDigital" };
			foreach (string item in Columns) dt.Columns.Add(item, typeof(string));

			return dt;
		}

		/// <summary>
		/// Fills the query form from the static criteria, clicks Buscar and polls the page while
		/// pumping messages until results appear or the 60-second timer expires. Matching rows are
		/// appended to dtResult itself, because the table is passed by reference.
		/// </summary>
		public static void Search(WebBrowser SATWebBrowser, DataTable dtResult)
		{
			try
			{
				currentFilesDownload = getTypeFiles(TipoArchivos);

				if (TipoBusqueda == (int)SATType.NoFolio)
				{
					SATWebBrowser.Document.GetElementById("rdoNoFolio").InvokeMember("Click");
					SATWebBrowser.Document.GetElementById("txtNoFolio").SetAttribute("value", NoFolio);
				}
				else
				{
					SATWebBrowser.Document.GetElementById("rdoCriterios").InvokeMember("Click");
					SATWebBrowser.Document.GetElementById("ddlAnio").SetAttribute("value", Convert.ToString(Anio));
					SATWebBrowser.Document.GetElementById("ddlMesInicio").SetAttribute("value", Convert.ToString(MesInicial));
					SATWebBrowser.Document.GetElementById("ddlMesFin").SetAttribute("value", Convert.ToString(MesFinal));
					SATWebBrowser.Document.GetElementById("ddlMotivo").SetAttribute("value", Convert.ToString(Motivo));
					// The file-type dropdown is always set to 0. The file-type filter is applied
					// afterwards in getResultsDataTable through currentFilesDownload.
					SATWebBrowser.Document.GetElementById("ddlTipoArchivo").SetAttribute("value", "0");
					SATWebBrowser.Document.GetElementById("ddlEstatus").SetAttribute("value", Convert.ToString(Estatus));
					// The delivery-type dropdown is changed only when TipoEnvio is 2. Any other
					// value leaves the page's default selection.
					if (Convert.ToString(TipoEnvio) == "2") SATWebBrowser.Document.GetElementById("ddlTipoEnvio").SetAttribute("value", Convert.ToString(TipoEnvio));
				}

				SATWebBrowser.Document.GetElementById("btnBuscar").InvokeMember("Click");
				// The 1-second pause lets the click start the request before the timeout window
				// opens.
				System.Threading.Thread.Sleep(1000);
				StartWait();

				
				while (true)
				
				{
					Application.DoEvents();
					HtmlElement acuses = SATWebBrowser.Document.GetElementById("dAcuses");
					HtmlElement ventanaSession = SATWebBrowser.Document.GetElementById("VentanaSession");
					Console.WriteLine(ventanaSession.Style);
					// A session dialog with an empty style or with "display: block;" counts as an
					// expired session. The flag is set so that the catch rethrows the message
					// without the "Search: " prefix.
					if (String.IsNullOrEmpty(ventanaSession.Style) || ventanaSession.Style.Contains("display: block;"))
					{
						isSessionExpired = true;
						throw new Exception(String.Format("Ocurrio un error al relizar la búsqueda: {0}La sesión ha expirado, vuelva a inciar el formulario", Environment.NewLine));
					}				
					Application.DoEvents();

					// A timeout ends the loop without an error and leaves dtResult unchanged, so
					// the caller sees it exactly as before.
					if (CLS_SATContabilidadElectronica.TimeOutExpired)
					{
						break;
					}
					else 
						if (acuses != null)
					{
						if (SATWebBrowser.Document.GetElementById("dAcusesEncabezado") != null)
						{
							dtResult = getResultsDataTable(SATWebBrowser, dtResult);
							break;
						}
					}
				}

			}
			catch (Exception ex)
			{
				if (isSessionExpired)
				{
					throw new Exception(ex.Message);
				}
				else
					throw new Exception(String.Format("Search: {0}", ex.Message));
			}
		}

		/// <summary>
		/// For each child of dAcusesEncabezado, the first tr is treated as the title row and
		/// skipped. Every later row with exactly 13 cells becomes a DataRow, and rows with any
		/// other cell count are ignored.
		/// </summary>
		public static DataTable getResultsDataTable(WebBrowser m_Browser, DataTable dt)
		{
			try
			{
				HtmlElementCollection xCollHeader = m_Browser.Document.GetElementById("dAcusesEncabezado").Children;

				foreach (HtmlElement xElementHeader in xCollHeader)
				{
					HtmlElementCollection xCollBody = xElementHeader.GetElementsByTagName("tr");
					int n = 0;

					foreach (HtmlElement xElementBody in xCollBody)
					{
						if (n == 0)
						{
							n++;
							continue; /*Solo contiene los títulos*/
						}

						try
						{
							HtmlElementCollection xCollExtractTDS = xElementBody.GetElementsByTagName("td");
							if (xCollExtractTDS != null && xCollExtractTDS.Count == 13)
							{
								DataRow dr = dt.NewRow();

								for (int TDS = 0; TDS < dt.Columns.Count; TDS++)
								{
									// Columns 9 to 12 are not copied from the page. They are
									// download addresses built from the folio in cell 6. Columns 0
									// to 8 take the cell text directly.
									switch (TDS)
									{
										case 9:
											dr[TDS] = SATLinks.DownloadPDFAcuseRecepcion.Replace("<FOLIO>", xCollExtractTDS[6].InnerText);
											break;
										case 10:
											dr[TDS] = SATLinks.DownloadPDFAcuseProcesamiento.Replace("<FOLIO>", xCollExtractTDS[6].InnerText);
											break;
										case 11:
											dr[TDS] = SATLinks.DownloadXML.Replace("<FOLIO>", xCollExtractTDS[6].InnerText);
											break;
										case 12:
											dr[TDS] = SATLinks.DownloadSelloDigital.Replace("<FOLIO>", xCollExtractTDS[6].InnerText);
											break;
										default:
											dr[TDS] = xCollExtractTDS[TDS].InnerText;
											break;
									}
								}

								foreach (var i in currentFilesDownload ?? new List<int>())
								{
									if (TipoArchivo[i] == "Todos" || TipoArchivo[i].Contains(Convert.ToString(dr[3])))
									{
										dt.Rows.Add(dr);
										break;
									}
								}

								progress = (xCollBody.Count * 100) / n;
							}
						}
						catch (System.Data.ConstraintException) { }
					}
				}

				return dt;
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("getResultsDataTable: {0}", ex.Message));
			}
		}

		/// <summary>
		/// The labels are indexed 0 to 5. getTypeFiles and the filter in getResultsDataTable both
		/// depend on this order and on the exact text.
		/// </summary>
		public static String[] TipoArchivo = new String[] { "Todos", "CT -Catálogos de Cuentas", "B - Balanzas de Comprobación", "PL -Pólizas del Periodo", "XF - Auxiliares de Folios", "XC - Auxiliares de Cuentas" };

		/// <summary>
		/// Returns the index of every label that appears as a substring of value. For example, "CT
		/// -Catálogos de Cuentas, B - Balanzas de Comprobación" gives [1, 2]. An empty or null
		/// value returns null, which later lets no result row through.
		/// </summary>
		public static List<int> getTypeFiles(String value)
		{
			try
			{
				if (String.IsNullOrEmpty(value)) return null;

				List<int> Arr = new List<int>();

				for (int i = 0; i < TipoArchivo.Length; i++)
				{
					if (value.Contains(TipoArchivo[i])) Arr.Add(i);
				}

				return Arr;
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("getTypeFile: {0}", ex.Message));
			}
		}
		

		/// <summary>
		/// Downloads each row's XML link with the session cookie into DownloadZipPath\Contabilidad,
		/// named after the NombreArchivo column, and reports progress through CallBack. It then
		/// calls Import on the same table.
		/// </summary>
		public static void DownloadFiles(CLS_BackgroundCallBack CallBack, DataTable dtResult, string _Cookie)
		{
			try
			{
				CLS_SATContabilidadElectronica.CurrentProcessStep = CLS_SATContabilidadElectronica.ProcessStep.Download;

				// An empty table returns without any callback.
				if (dtResult != null && dtResult.Rows.Count <= 0) return;
				CLS_GeneralConfig_BAL generalConfig_BAL = new CLS_GeneralConfig_BAL();
				CLS_GeneralConfig_Info _generalInfo = generalConfig_BAL.GetGeneralConfigInfo();

				
				// Each row gets its own WebClient and try block, so one failed download is only
				// printed and the rest continue.
				for (int i = 0; i < dtResult.Rows.Count; i++)
				{
					try
					{
						System.Net.WebClient client = new System.Net.WebClient();

						client.Headers.Add(System.Net.HttpRequestHeader.Cookie, _Cookie);

						Console.WriteLine((i + 1) * 100 / dtResult.Rows.Count);
						Console.WriteLine(String.Format("Descargado {0} de {1} archivos",(i + 1), dtResult.Rows.Count ));

						// Dispara el evento
						CallBack.FireEvent(new CLS_BackgroundResponseInfo()
						{
							StepCustom = "PROGRESS",
							IntValue = (i + 1) * 100 / dtResult.Rows.Count,
							MssgGral = String.Format("Descargado {0} de {1} archivos", (i + 1), dtResult.Rows.Count),
							DoubleValue = (i + 1)
						});
						// The percentage is computed before the download starts. With 4 rows, the
						// values are 25, 50, 75 and 100.
						System.Threading.Thread.Sleep(100);
						// FIN del evento


						String pathDefault = Path.Combine(_generalInfo.DownloadZipPath, "Contabilidad");
						if (!Directory.Exists(pathDefault)) Directory.CreateDirectory(pathDefault);
						// InsideFolder throws if NombreArchivo would resolve outside the
						// Contabilidad folder. The per-row catch then skips that file.
						String pathFile = InsideFolder(pathDefault, Path.Combine(pathDefault, Convert.ToString(dtResult.Rows[i]["NombreArchivo"])));
						client.DownloadFile(dtResult.Rows[i]["\u00ADXML"].ToString(), pathFile);
					}
					catch (Exception ex)
					{
						Console.WriteLine(ex.Message);
					}

				}

				// Dispara el evento
				CallBack.FireEvent(new CLS_BackgroundResponseInfo()
				{
					StepCustom = "MESSAGE",
					MssgGral = "Importando archivos..."
				});

				// FIN del evento
				Import(CallBack, dtResult);
			}
			catch (Exception ex)
			{
				// Dispara el evento
				CallBack.FireEvent(new CLS_BackgroundResponseInfo()
				{
					StepCustom = "ERROR",
					MssgError = String.Format("Import: {0}", ex.Message)
				});

				// FIN del evento
			}
		}

		public static void DownLoadFile(string URL, string PathFileName, string _cookies)
		{
			try
			{
                System.Net.WebClient client = new System.Net.WebClient();

                client.Headers.Add(System.Net.HttpRequestHeader.Cookie, _cookies);
			}
			catch (Exception ex)
			{
				throw new Exception(String.Format("DownLoadFile: {0}", ex.Message));
			}
			
		}

		/// <summary>
		/// For every row, opens the zip that DownloadFiles saved, extracts it to a folder named
		/// after the file without ".zip", stores each XML found there by the row's TipoArchivo, and
		/// deletes the extracted files, the folder and the zip. Any exception ends the whole run
		/// with one ERROR event, so FINISHED is sent only if every row succeeds.
		/// </summary>
		public static void Import(CLS_BackgroundCallBack CallBack, DataTable dtFiles)
		{
			try
			{
				if (dtFiles == null || dtFiles.Rows.Count <= 0) return;
				CLS_GeneralConfig_BAL generalConfig_BAL = new CLS_GeneralConfig_BAL();
				CLS_GeneralConfig_Info _generalInfo = generalConfig_BAL.GetGeneralConfigInfo();

				int i = 1;

				foreach (DataRow dr in dtFiles.Rows)
				{
					CLS_SATContabilidadElectronica.CurrentProcessStep = CLS_SATContabilidadElectronica.ProcessStep.Import;

					String pathDefault = Path.Combine(_generalInfo.DownloadZipPath, "Contabilidad");
					String pathZip = InsideFolder(pathDefault, Path.Combine(pathDefault, dr["NombreArchivo"].ToString()));
					// Only ".zip" and ".ZIP" are stripped. For any other casing, the folder name
					// keeps the extension text.
					String folderZip = InsideFolder(pathDefault, Path.Combine(pathDefault, dr["NombreArchivo"].ToString()).Replace(".zip", "").Replace(".ZIP", ""));

					Directory.CreateDirectory(folderZip);

					using (ZipFile _zip = ZipFile.Read(pathZip))
					{
						foreach (ZipEntry entry in _zip)
						{
							// Each entry name is checked before extraction. An entry that would
							// resolve outside folderZip throws, and that aborts the import.
							InsideFolder(folderZip, Path.Combine(folderZip, entry.FileName));
							entry.Extract(folderZip, ExtractExistingFileAction.OverwriteSilently);
						}
						_zip.Dispose();
					}

					Console.WriteLine(String.Format("Importando {0} de {1} archivos",i, dtFiles.Rows.Count ));
					// Dispara el evento
					CallBack.FireEvent(new CLS_BackgroundResponseInfo()
					{
						StepCustom = "PROGRESS",
						IntValue = i * 100 / dtFiles.Rows.Count,
						MssgGral = String.Format("Importando {0} de {1} archivos", i, dtFiles.Rows.Count),
						DoubleValue = i,
					});
					System.Threading.Thread.Sleep(100);
					// FIN del evento

					foreach (String _filename in System.IO.Directory.GetFiles(folderZip , "*.xml", System.IO.SearchOption.AllDirectories))
					{
						// Matches the type text copied from the portal cell. Types other than
						// these two are skipped, but their files are still deleted below.
						switch (Convert.ToString(dr["TipoArchivo"]))
						{
							case "Balanzas de Comprobación":
								XmlSerializer Bal_xmlSerializer = new XmlSerializer(typeof(CLS_BalanzaComprobacion_v1_3.Balanza));
								CLS_BalanzaComprobacion_v1_3.Balanza Balanza;
								using (TextReader reader = new StringReader(System.IO.File.ReadAllText(_filename)))
								{
									Balanza = (CLS_BalanzaComprobacion_v1_3.Balanza)Bal_xmlSerializer.Deserialize(reader);
								}

								if (Balanza != null)
								{
									CLS_BalanzaComprobacion_BAL Bal_bal = new CLS_BalanzaComprobacion_BAL();
									// The stored balance for the same year and month is deleted
									// before saving, so importing a period again replaces it
									// rather than adding to it.
									Bal_bal.Delete(Balanza.Anio, Balanza.Mes);


									// Only the listed header fields and per-account amounts are
									// copied into a new object for saving.
									CLS_BalanzaComprobacion_v1_3.Balanza Bal_detail = new CLS_BalanzaComprobacion_v1_3.Balanza
									{
										Anio = Balanza.Anio,
										Mes = Balanza.Mes,
										RFC = Balanza.RFC,
										TipoEnvio = Balanza.TipoEnvio,
										NoCertificado = Balanza.NoCertificado,
										Certificado = Balanza.Certificado,
										Version = Balanza.Version,
										Sello = Balanza.Sello,
									};

									List<CLS_BalanzaComprobacion_v1_3.Ctas> Bal_arrDetail = new List<CLS_BalanzaComprobacion_v1_3.Ctas>();

									if (Balanza.Ctas != null && Balanza.Ctas.Count > 0)
									{
										foreach (CLS_BalanzaComprobacion_v1_3.Ctas _detail in Balanza.Ctas)
										{
											CLS_BalanzaComprobacion_v1_3.Ctas arrDetail = new CLS_BalanzaComprobacion_v1_3.Ctas
											{
												Debe = _detail.Debe,
												Haber = _detail.Haber,
												NumCta = _detail.NumCta,
												SaldoIni = _detail.SaldoIni,
												SaldoFin = _detail.SaldoFin,
											};

											Bal_arrDetail.Add(arrDetail);
										}
									}

									Bal_detail.Ctas = Bal_arrDetail;

									Bal_bal.Save(Bal_detail);
								}

								break;
							case "Catálogos de Cuentas":
								XmlSerializer Cat_xmlSerializer = new XmlSerializer(typeof(CLS_CatalogoCuentas_v1_3_Info.Catalogo));
								CLS_CatalogoCuentas_v1_3_Info.Catalogo Catalogo;
								using (TextReader reader = new StringReader(System.IO.File.ReadAllText(_filename)))
								{
									Catalogo = (CLS_CatalogoCuentas_v1_3_Info.Catalogo)Cat_xmlSerializer.Deserialize(reader);
								}

								if (Catalogo != null)
								{
									CLS_CatalogoCuenta_BAL Cat_bal = new CLS_CatalogoCuenta_BAL();
									// The catalogue is replaced by year and month in the same way
									// as the balance.
									Cat_bal.Delete(Catalogo.Anio, Catalogo.Mes);

									CLS_CatalogoCuentas_v1_3_Info.Catalogo Cat_detail = new CLS_CatalogoCuentas_v1_3_Info.Catalogo
									{
										Anio = Catalogo.Anio,
										Mes = Catalogo.Mes,
										RFC = Catalogo.RFC,
										NoCertificado = Catalogo.NoCertificado,
										Certificado = Catalogo.Certificado,
										Version = Catalogo.Version,
										Sello = Catalogo.Sello,
									};

									List<CLS_CatalogoCuentas_v1_3_Info.Ctas> Cat_arrDetail = new List<CLS_CatalogoCuentas_v1_3_Info.Ctas>();

									if (Catalogo.Ctas != null && Catalogo.Ctas.Count > 0)
									{
										foreach (CLS_CatalogoCuentas_v1_3_Info.Ctas _detail in Catalogo.Ctas)
										{
											CLS_CatalogoCuentas_v1_3_Info.Ctas arrDetail = new CLS_CatalogoCuentas_v1_3_Info.Ctas
											{
												CodAgrup = _detail.CodAgrup,
												Desc = _detail.Desc,
												Natur = _detail.Natur,
												Nivel = _detail.Nivel,
												NumCta = _detail.NumCta,
												SubCtaDe = Convert.ToString(_detail.SubCtaDe),
											};

											Cat_arrDetail.Add(arrDetail);
										}
									}

									Cat_detail.Ctas = Cat_arrDetail;

									Cat_bal.Save(Cat_detail);
								}

								break;
							default:
								break;
						}

						// Delete failures are ignored, so a locked file does not stop the import.
						try { File.Delete(_filename); } catch { }
					}

					// Eliminamos por si acaso no se eliminan los zip
					try { System.IO.Directory.Delete(folderZip); } catch { }
					// Eliminamos por si acaso no se eliminan los zip
					try { File.Delete(pathZip); } catch { }

					i++;
				}

				CallBack.FireEvent(new CLS_BackgroundResponseInfo()
				{
					StepCustom = "FINISHED",
					MssgGral = "Proceso finalizado correctamente"
				});
			}
			catch (Exception ex)
			{
				// Dispara el evento
				CallBack.FireEvent(new CLS_BackgroundResponseInfo()
				{
					StepCustom = "ERROR",
					MssgError = String.Format("Import: {0}", ex.Message)
				});

				// FIN del evento
			}
		}

		/// <summary>
		/// Normalises the base folder with exactly one trailing separator before the prefix test.
		/// For example, a base of "C:\d\Contabilidad" does not accept "C:\d\Contabilidad2\x". The
		/// argument is returned unchanged, not its full path.
		/// </summary>
		private static String InsideFolder(String baseFolder, String path)
		{
			String basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			String fullPath = Path.GetFullPath(path);
			if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
				throw new Exception(String.Format("La ruta {0} no está dentro de la carpeta {1}", path, baseFolder));
			return path;
		}

		/// <summary>
		/// Shows or updates the wait form. The 50×50 form is only its owner window, created once
		/// and shown on every call.
		/// </summary>
		private void MessageToSplash(String _caption, String _description)
		{
			/*Mostrar ventan de mensaje en tanto la imporataion termina*/
			if (frm == null) frm = new Form();
			frm.Size = new Size(50, 50);
			frm.Show();

			if (splash == null) { splash = new SplashScreenManager(frm, typeof(WaitForm1), false, false); }
			if (!splash.IsSplashFormVisible) splash.ShowWaitForm();
			splash.SetWaitFormCaption(_caption);
			splash.SetWaitFormDescription(_description);
		}

		/// <summary>
		/// Disposes the manager without clearing the field, so a later MessageToSplash would reuse
		/// the disposed object.
		/// </summary>
		private void CloseSplash()
		{
			if (splash != null)
			{
				if (splash.IsSplashFormVisible) splash.CloseWaitForm();
				splash.Dispose();
			}
		}

		/// <summary>
		/// Drives the login state machine as pages finish loading in the hidden browser. Each
		/// handled step moves the browser to the next page, and exceptions are rethrown with the
		/// handler name as a prefix.
		/// </summary>
		private void SATWebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			try
			{

				Console.WriteLine(CLS_SATContabilidadElectronica.HideSATWebBrowser.Url.ToString());

				if (CLS_SATContabilidadElectronica.HideSATWebBrowser.Document == null) return;

				// Skips events that fire while the document is still loading, or for a URL path
				// other than the browser's current one, such as a frame. The step logic then runs
				// once per top-level page.
				if (CLS_SATContabilidadElectronica.HideSATWebBrowser.ReadyState != WebBrowserReadyState.Complete || e.Url.AbsolutePath != (sender as WebBrowser).Url.AbsolutePath) return;
				System.Threading.Thread.Sleep(1000);
				Application.DoEvents();

				switch (CurrentStep)
				{
					case SATStep.Login:
						// In automatic mode, it moves to the signing page. Otherwise it only fills
						// the rfc and password fields from the company record and the general
						// configuration, and it does not submit them.
						if (IsAuto)
						{
							CLS_SATContabilidadElectronica.CurrentStep = SATStep.eFirma;
							CLS_SATContabilidadElectronica.HideSATWebBrowser.Navigate(SATLinks.PortalSATeFirma);
						}
						else
						{
							CLS_CompaniaBAL companiaBAL = new CLS_CompaniaBAL();
							CLS_CompaniaInfo info = companiaBAL.GetCompaniaInfo();

							CLS_GeneralConfig_BAL generalConfig_BAL = new CLS_GeneralConfig_BAL();
							CLS_GeneralConfig_Info _generalInfo = generalConfig_BAL.GetGeneralConfigInfo();

							CLS_SATContabilidadElectronica.HideSATWebBrowser.Document.GetElementById("rfc").SetAttribute("value", info.Rfc);
							CLS_SATContabilidadElectronica.HideSATWebBrowser.Document.GetElementById("password").SetAttribute("value", _generalInfo.ContrasenaSAT);
						}

						break;
					case SATStep.eFirma:
						// The step is set to TryLogin before calling Login, so the page loads that
						// Login's submit and navigation cause fall through the switch.
						CLS_SATContabilidadElectronica.CurrentStep = SATStep.TryLogin;
						Login();
						break;	
				}


			}
			catch (Exception ex)
			{
				CloseSplash();

				Message = ex.Message;
				throw new Exception(String.Format("SATWebBrowser_DocumentCompleted: {0}", ex.Message));
			}
		}
	}
}
