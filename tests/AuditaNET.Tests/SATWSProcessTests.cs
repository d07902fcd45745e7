using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using AuditaNET.Classes;
using AuditaNET.Forms.SATProcess;
using AuditaNETDorvitec.Classes;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace AuditaNET.Tests
{
    /// <summary>
    /// The SAT web services against their stand-in (started by .ci/test with the folder CFDI beside the tests).
    /// </summary>
    public class SATWSProcessTests
    {
        public SATWSProcessTests()
        {
            // The PFX goes to Temp under the current directory: a new folder, so that none is left beside the tests.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
        }

        /// <summary>
        /// Stores a new e.firma: a self-signed .cer and its key as encrypted PKCS#8 (.key), with ClavePrivada as its password.
        /// </summary>
        static void StoreFiel(string KeyPassword, string ClavePrivada)
        {
            IAsymmetricCipherKeyPairGenerator Keys = GeneratorUtilities.GetKeyPairGenerator("RSA");
            Keys.Init(new KeyGenerationParameters(new SecureRandom(), 1024));
            AsymmetricCipherKeyPair Pair = Keys.GenerateKeyPair();
            X509V3CertificateGenerator Generator = new X509V3CertificateGenerator();
            Generator.SetSerialNumber(BigInteger.One);
            Generator.SetIssuerDN(new X509Name("CN=EMPRESA DEMO"));
            Generator.SetSubjectDN(new X509Name("CN=EMPRESA DEMO"));
            Generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            Generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            Generator.SetPublicKey(Pair.Public);
            byte[] Cer = Generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", Pair.Private)).GetEncoded();
            byte[] Key = PrivateKeyFactory.EncryptKey(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc, KeyPassword.ToCharArray(), new byte[8], 1000, Pair.Private);

            // A new .cer name each time: the PFX made from it is kept by that name.
            string CerName = Guid.NewGuid().ToString("N") + ".cer";
            int Id = Db.Insert("Aud_FielTemporal", new { RFC = "EDE010101AB1", ClavePrivada, RutaCertificado = CerName, RutaKey = "fiel.key" });
            Guid BookId = new CLS_Book().GetBook("Aud_FielTemporal").Id;
            Db.Insert("FileFieldAttachment", new { BookId, Level = "E", RecordId = Id, FieldName = "RutaCertificado", FileName = CerName, FileData = Cer });
            Db.Insert("FileFieldAttachment", new { BookId, Level = "E", RecordId = Id, FieldName = "RutaKey", FileName = "fiel.key", FileData = Key });
        }

        [Fact]
        public void ThePfxIsMadeFromTheStoredCerAndKeyAndAWrongKeyPasswordGivesTheCodesMessage()
        {
            StoreFiel("12345678a", "12345678a");
            X509Certificate2 Pfx = new X509Certificate2(CLS_SATWSProcess.GetOrCreatePFX(), CLS_SATWSProcess.PasswordPfx);
            Assert.True(Pfx.HasPrivateKey);
            Assert.Equal("CN=EMPRESA DEMO", Pfx.Subject);

            StoreFiel("12345678a", "otra");
            Exception Error = Assert.Throws<Exception>(() => CLS_SATWSProcess.GetOrCreatePFX());
            Assert.Equal("GetOrCreatePFX: No fue posible generar el PFX. Favor de revisar sus archivos de fiel, y que la contraseña sea correcta.", Error.Message);
        }

        [Fact]
        public void ARequestRunByItsScreenIsFiledCheckedUntilFinishedAndItsPackageHoldsTheFilesOfItsRange()
        {
            StoreFiel("12345678a", "12345678a");
            string Rfc = "T" + Guid.NewGuid().ToString("N").Substring(0, 11).ToUpper();
            string Zips = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Db.Insert("GeneralConfig", new { AutoImmportClient = false, AutoImmportSupplier = false, AutoImmportTrabajador = false, AutoImmportProduct = false, AutoImportSupplierProduct = false,
                                             AutoImportTrabajadorProduct = false, IntervalDays = 31, TryMonth = true, PartDay1 = 1, PartDay2 = 1, DownloadZipPath = Zips });
            int Id = Db.Insert("Solicitud", new { VerReporte = false, RFCSolicitante = Rfc, RFCEmisor = Rfc, FechaInicial = new DateTime(2024, 3, 1), FechaFinal = new DateTime(2024, 3, 31, 23, 59, 59) });
            // The stand-in's folder of CFDI (beside the tests): one file in the range, one after it; both are removed at the end.
            string[] Uuids = { Guid.NewGuid().ToString(), Guid.NewGuid().ToString() };
            string Folder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CFDI")).FullName;
            string[] Files = Uuids.Select(x => Path.Combine(Folder, x + ".xml")).ToArray();
            string Result = null;
            try
            {
                for (int i = 0; i < Files.Length; i++)
                    File.WriteAllText(Files[i], string.Format("<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Fecha=\"{0}\"><cfdi:Emisor Rfc=\"{1}\"/><cfdi:Receptor Rfc=\"CLI010101AB2\"/>" +
                                                              "<cfdi:Complemento><TimbreFiscalDigital UUID=\"{2}\"/></cfdi:Complemento></cfdi:Comprobante>", i == 0 ? "2024-03-05T10:00:00" : "2024-04-02T10:00:00", Rfc, Uuids[i]));
                // The screen is modal: a timer of the same thread closes any message and, once the result is shown, the screen.
                using (Timer Closer = new Timer { Interval = 200 })
                {
                    Closer.Tick += (s, e) =>
                    {
                        foreach (Form Box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                            Box.Close();
                        foreach (xANC240020 Screen in Application.OpenForms.OfType<xANC240020>().ToList())
                            if ((Result = Screen.Controls.Find("ResultLabel", true)[0].Text) != "Procesando la solicitud...")
                                Screen.Close();
                    };
                    Closer.Start();
                    // ANCP <Id>, as xANC240010 starts it.
                    new CLS_MenuOptions("ANCP") { ParameterList = new List<string> { Id.ToString() } }.PerformOption();
                }
            }
            finally
            {
                Array.ForEach(Files, File.Delete);
            }

            CLS_SolicitudInfo Solicitud = new CLS_Solicitud_BAL().GetEntityObject(Id);
            Assert.Equal(CLS_SolicitudInfo.Estatus.Terminada, Solicitud.EstatusAuditaNET);
            Assert.StartsWith(string.Format("Solicitud: {0}\nEstado: ", Solicitud.IdSolicitud), Result);
            // Each check is stored; the last one, Terminada, with its one CFDI and its package.
            DataRow Last = SqlHelper.ExecuteDatatable("SELECT Id, EstatusAuditaNET, NumeroCFDIs FROM Verificacion ORDER BY Id DESC", CONFIG.SystemConnectionString).Rows[0];
            Assert.Equal("3 1", Last["EstatusAuditaNET"] + " " + Last["NumeroCFDIs"]);
            string Paquete = SqlHelper.ExecuteDatatable("SELECT IdVerificacion, IdPaquete FROM Paquete", CONFIG.SystemConnectionString).Rows.Cast<DataRow>()
                                      .Single(x => Convert.ToInt32(x["IdVerificacion"]) == Convert.ToInt32(Last["Id"]))["IdPaquete"].ToString();
            // The screen asks for the metadata of the range: its one text lists the CFDI of the range alone.
            using (ZipArchive Zip = new ZipArchive(File.OpenRead(Path.Combine(Zips, Solicitud.IdSolicitud, Paquete + ".zip"))))
            using (StreamReader Metadata = new StreamReader(Zip.Entries.Single().Open()))
                Assert.Equal(new[] { Uuids[0] }, Metadata.ReadToEnd().Split('\n').Skip(1).Where(x => x.Trim() != "").Select(x => x.Split('~')[0]));
        }
    }
}
