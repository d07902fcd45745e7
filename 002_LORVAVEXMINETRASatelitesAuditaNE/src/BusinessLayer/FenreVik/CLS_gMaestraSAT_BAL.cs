using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using DevExpress.XtraSplashScreen;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using Oracle.ManagedDataAccess.Client;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
  /// <summary>
  /// SAT master book (gMaestraSAT) of a project: its cancelled invoices and their export to the
  /// Oracle cancellation table of the external accounting system (FenreVik).
  /// </summary>
  public class CLS_gMaestraSAT_BAL
  {
    public const string MensajeExportado = "Exportado correctamente.";

    public string ConnectionString { get; set; } = LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK;

    bool IsMisatix;

    public void SetIsMisatix(bool Value)
    {
      IsMisatix = Value;
    }

    /// <summary>
    /// The version of a CFDI's text: the Version (3.3) or version (3.2) attribute of its root.
    /// </summary>
    public string GetVersionComprobante(string XML)
    {
      try
      {
        System.Xml.XmlDocument Document = new System.Xml.XmlDocument();
        Document.LoadXml(XML);
        string Version = Document.DocumentElement.GetAttribute("Version");
        return string.IsNullOrEmpty(Version) ? Document.DocumentElement.GetAttribute("version") : Version;
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetVersionComprobante: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Empty table with the columns of the FenreVik export grid; IdConf is the connection each
    /// invoice belongs to.
    /// </summary>
    public DataTable GetStructureFenreVik()
    {
      try
      {
        DataTable Table = new DataTable("FenreVik");
        foreach (string Name in new[] { "UUIDSAT", "TipoComprobanteSAT", "OrigenSAT", "FolioSAT", "SerieSAT", "RFCEmisorSAT", "RazonSocialEmisorSAT", "RFCReceptorSAT", "RazonSocialReceptorSAT" })
          Table.Columns.Add(Name, typeof(string));
        foreach (string Name in new[] { "IvaSAT", "SubtotalSAT", "TotalSAT" })
          Table.Columns.Add(Name, typeof(decimal));
        Table.Columns.Add("FechaCancelacionSAT", typeof(DateTime));
        Table.Columns.Add("Exportado", typeof(string));
        Table.Columns.Add("RFCEmpresa", typeof(string));
        Table.Columns.Add("IdConf", typeof(int));
        return Table;
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetStructureFenreVik: {0}", ex.Message));
      }
    }

    /// <summary>
    /// The invoices of the company (as issuer or receiver) and origin ("Clientes"/"Proveedores")
    /// cancelled between the two dates (yyyy-MM-dd, both included), with serie, folio and
    /// subtotal from the imported invoice when there is one. Verificar keeps only those the
    /// imported invoices also mark as cancelled.
    /// </summary>
    public DataTable GetFacturasCanceladasFenreVik(string FechaInicial, string FechaFinal, bool Verificar, string Origen, string RfcEmpresa, string ConnectionString, int IdConf)
    {
      try
      {
        CLS_MAESTRA Maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
        string Query = string.Format(
          "SELECT m.UUID AS UUIDSAT, m.EfectoComprobante AS TipoComprobanteSAT, m.Origen AS OrigenSAT, c.Folio AS FolioSAT, c.Serie AS SerieSAT, " +
          "m.RfcEmisor AS RFCEmisorSAT, m.NombreEmisor AS RazonSocialEmisorSAT, m.RfcReceptor AS RFCReceptorSAT, m.NombreReceptor AS RazonSocialReceptorSAT, " +
          "c.SubTotal AS SubtotalSAT, m.Monto AS TotalSAT, m.FechaCancelacion AS FechaCancelacionSAT " +
          "FROM {0} m LEFT JOIN {1} c ON c.UUID = m.UUID " +
          "WHERE m.FechaCancelacion >= @FechaInicial AND m.FechaCancelacion < DATEADD(day, 1, @FechaFinal) AND m.Origen = @Origen " +
          "AND (m.RfcEmisor = @RfcEmpresa OR m.RfcReceptor = @RfcEmpresa) AND (@Verificar = 0 OR c.Cancelado = 1) " +
          "ORDER BY m.FechaCancelacion, m.UUID",
          Maestra.GetHeaderTableName("gMaestraSAT"), Maestra.GetHeaderTableName("gComprobanteSATENC"));

        DataTable Cancelados = SqlHelper.ExecuteDatatable(Query, ConnectionString,
                                                          new SqlParameter("@FechaInicial", DateTime.ParseExact(FechaInicial, "yyyy-MM-dd", CultureInfo.InvariantCulture)),
                                                          new SqlParameter("@FechaFinal", DateTime.ParseExact(FechaFinal, "yyyy-MM-dd", CultureInfo.InvariantCulture)),
                                                          new SqlParameter("@Origen", Origen),
                                                          new SqlParameter("@RfcEmpresa", RfcEmpresa),
                                                          new SqlParameter("@Verificar", Verificar));

        DataTable Facturas = GetStructureFenreVik();
        foreach (DataRow Cancelado in Cancelados.Rows)
        {
          DataRow Factura = Facturas.NewRow();
          foreach (DataColumn Column in Cancelados.Columns)
            Factura[Column.ColumnName] = Cancelado[Column];
          Factura["Exportado"] = string.Empty;
          Factura["RFCEmpresa"] = RfcEmpresa;
          Factura["IdConf"] = IdConf;
          Facturas.Rows.Add(Factura);
        }
        return Facturas;
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetFacturasCanceladasFenreVik: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Runs the SELECT on the Oracle cancellation table (FACT_UUID) and inserts there every
    /// invoice of Facturas it did not return. Returns Facturas with Exportado empty for the
    /// invoices already in the table, MensajeExportado for the inserted ones, or the error.
    /// </summary>
    public DataTable GetCanceladosOracle(string Servidor, string Protocolo, string Puerto, string Service_Name, string DataBase, string USR, string Password,
                                         string SqlSelect, DataTable Facturas, SplashScreenManager Splash, string TablaCancelaciones)
    {
      try
      {
        // Without a service name the database is taken as the SID of the instance.
        string ConnectData = string.IsNullOrEmpty(Service_Name) ? "SID=" + DataBase : "SERVICE_NAME=" + Service_Name;
        string ConnectionString = string.Format("Data Source=(DESCRIPTION=(ADDRESS=(PROTOCOL={0})(HOST={1})(PORT={2}))(CONNECT_DATA=({3})));User Id={4};Password={5};",
                                                Protocolo, Servidor, Puerto, ConnectData, USR, Password);
        DataTable Resultado = GetStructureFenreVik();
        DataTable Existentes = new DataTable();

        using (OracleConnection Connection = new OracleConnection(ConnectionString))
        {
          Connection.Open();
          using (OracleCommand Command = new OracleCommand(SqlSelect, Connection))
          using (OracleDataAdapter Adapter = new OracleDataAdapter(Command))
            Adapter.Fill(Existentes);

          HashSet<string> Exportados = new HashSet<string>(Existentes.Rows.Cast<DataRow>().Select(x => x["FACT_UUID"].ToString()), StringComparer.OrdinalIgnoreCase);
          string Insert = string.Format("INSERT INTO {0} (FACT_UUID, FACT_FECHA_CANCELACION) VALUES (:FACT_UUID, :FACT_FECHA_CANCELACION)", TablaCancelaciones);
          int Numero = 0;
          foreach (DataRow Factura in Facturas.Rows)
          {
            Numero++;
            Splash.SetWaitFormDescription(string.Format("Exportando {0} de {1} a {2}.", Numero, Facturas.Rows.Count, TablaCancelaciones));
            DataRow Fila = Resultado.NewRow();
            Fila.ItemArray = Factura.ItemArray;
            string UUID = Factura["UUIDSAT"].ToString();
            if (Exportados.Contains(UUID))
            {
              Fila["Exportado"] = string.Empty;
            }
            else
            {
              try
              {
                using (OracleCommand Command = new OracleCommand(Insert, Connection))
                {
                  Command.Parameters.Add("FACT_UUID", UUID);
                  Command.Parameters.Add("FACT_FECHA_CANCELACION", Factura["FechaCancelacionSAT"]);
                  Command.ExecuteNonQuery();
                }
                Exportados.Add(UUID);
                Fila["Exportado"] = MensajeExportado;
              }
              catch (Exception ex)
              {
                Fila["Exportado"] = string.Format("Error: {0}", ex.Message);
              }
            }
            Resultado.Rows.Add(Fila);
          }
        }
        return Resultado;
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetCanceladosOracle: {0}", ex.Message));
      }
    }
  }
}
