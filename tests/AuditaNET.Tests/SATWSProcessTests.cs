using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using AuditaNET.Classes;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATWSProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.SATWSProcess;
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
      // The PFX goes to Temp under the current directory, as when the program is started from its folder.
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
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
    public void ARequestIsFiledCheckedUntilFinishedAndItsPackageHoldsTheFilesOfItsRange()
    {
      StoreFiel("12345678a", "12345678a");
      string Rfc = "T" + Guid.NewGuid().ToString("N").Substring(0, 11).ToUpper();
      string Folder = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CFDI")).FullName;
      string InRange = Guid.NewGuid() + ".xml";
      foreach (var File in new[] { Tuple.Create(InRange, "2024-03-05T10:00:00"), Tuple.Create(Guid.NewGuid() + ".xml", "2024-04-02T10:00:00") })
        System.IO.File.WriteAllText(Path.Combine(Folder, File.Item1),
                                    string.Format("<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/3\" Fecha=\"{0}\"><cfdi:Emisor Rfc=\"{1}\"/><cfdi:Receptor Rfc=\"CLI010101AB2\"/></cfdi:Comprobante>", File.Item2, Rfc));
      CLS_SolicitudInfo Solicitud = new CLS_SolicitudInfo { RFCSolicitante = Rfc, RFCEmisor = Rfc, FechaInicial = new DateTime(2024, 3, 1), FechaFinal = new DateTime(2024, 3, 31, 23, 59, 59) };

      Assert.Equal(string.Empty, CLS_SATWSProcess.SendRequestWSSAT(ref Solicitud, Requester.TipoDescargaMasivaTerceros.CFDI));
      List<CLS_SolicitudInfo.Estatus> States = new List<CLS_SolicitudInfo.Estatus>();
      CLS_VerificacionInfo Verificacion;
      do
      {
        Verificacion = CLS_SATWSProcess.VerifyRequestWSSAT(ref Solicitud);
        States.Add(Solicitud.EstatusAuditaNET);
      } while (States.Count < 5 && Solicitud.EstatusAuditaNET != CLS_SolicitudInfo.Estatus.Terminada);
      new CLS_Verificacion_BAL().Save(Verificacion);
      string Error = string.Empty;
      List<CLS_DescargaInfo> Descargas = CLS_SATWSProcess.DownloadFromSWSAT(ref Solicitud, Path.Combine(Folder, "Zip"), ref Error);

      Assert.Equal(new[] { CLS_SolicitudInfo.Estatus.Aceptada, CLS_SolicitudInfo.Estatus.EnProceso, CLS_SolicitudInfo.Estatus.Terminada }, States.ToArray());
      Assert.Equal(1, Verificacion.NumeroCFDIs);
      Assert.Equal(string.Empty, Error);
      using (ZipArchive Zip = new ZipArchive(System.IO.File.OpenRead(Descargas.Single().RutaZip)))
        Assert.Equal(new[] { InRange }, Zip.Entries.Select(x => x.Name));
    }
  }
}
