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
using System.IO;
using System.Reflection;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using cfdv3_2 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2;
using cfdv3_3 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_3;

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

        #region Importación desde el portal (CLS_ImportSAT)

        string MaestraTable()
        {
            return new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName(new CLS_gMaestraSATFieldNames().Book);
        }

        public bool ExistComprobante(string UUID)
        {
            try
            {
                return Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("SELECT COUNT(*) FROM {0} WHERE UUID = @UUID", MaestraTable()), ConnectionString, new SqlParameter("@UUID", UUID))) > 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ExistComprobante: {0}", ex.Message));
            }
        }

        //propiedad de la entidad para la columna (la primera declarada con ese nombre sin distinguir mayúsculas)
        static PropertyInfo Property(string Column)
        {
            return typeof(CLS_gMaestraInfo).GetProperties().FirstOrDefault(x => x.CanWrite && string.Equals(x.Name, Column, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The master record of the UUID with the columns the entity has; null when there is none.
        /// </summary>
        public CLS_gMaestraInfo GetEntityObjectsByUUID(string UUID, CLS_gMaestraSATFieldNames Fields)
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable(string.Format("SELECT * FROM {0} WHERE {1} = @UUID", MaestraTable(), Fields.UUID), ConnectionString, new SqlParameter("@UUID", UUID));
                if (Table.Rows.Count == 0)
                    return null;
                CLS_gMaestraInfo Info = new CLS_gMaestraInfo();
                foreach (DataColumn Column in Table.Columns)
                {
                    PropertyInfo Field = Property(Column.ColumnName);
                    if (Field != null && Table.Rows[0][Column] != DBNull.Value)
                        Field.SetValue(Info, Convert.ChangeType(Table.Rows[0][Column], Field.PropertyType, CultureInfo.InvariantCulture));
                }
                return Info;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObjectsByUUID: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Updates the master record of the UUID, or adds it, with the columns the entity has.
        /// </summary>
        public void Save(CLS_gMaestraInfo Info, SqlConnection Connection = null, SqlTransaction Transaction = null)
        {
            try
            {
                string Table = MaestraTable();
                List<DataColumn> Columns = SqlHelper.ExecuteDatatable(string.Format("SELECT TOP 0 * FROM {0}", Table), ConnectionString).Columns.Cast<DataColumn>()
                                                    .Where(x => x.ColumnName != "NUM_DOC" && x.ColumnName != "UUID" && Property(x.ColumnName) != null).ToList();
                List<SqlParameter> Parameters = Columns.Select(x => new SqlParameter("@p" + x.Ordinal, Value(Property(x.ColumnName).GetValue(Info)))).ToList();
                Parameters.Add(new SqlParameter("@UUID", Info.uuid));
                string Query = ExistComprobante(Info.uuid)
                    ? string.Format("UPDATE {0} SET {1} WHERE UUID = @UUID", Table, string.Join(", ", Columns.Select(x => string.Format("{0} = @p{1}", x.ColumnName, x.Ordinal))))
                    : string.Format("INSERT INTO {0} (UUID, {1}) VALUES (@UUID, {2})", Table, string.Join(", ", Columns.Select(x => x.ColumnName)), string.Join(", ", Columns.Select(x => "@p" + x.Ordinal)));
                SqlHelper.ExecuteNonQuery(Query, ConnectionString, Parameters.ToArray());
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }

        //una fecha no leída (DateTime.MinValue) se guarda vacía
        static object Value(object Value)
        {
            return Value == null || (Value is DateTime && (DateTime)Value == DateTime.MinValue) ? DBNull.Value : Value;
        }

        /// <summary>
        /// Imports one downloaded CFDI (3.3, or 3.2) into the master and its books over any earlier import of
        /// its UUID; the portal row gives its state (Estado).
        /// </summary>
        public void ImportComprobante(ref CLS_gMaestraInfo Maestra, ref CLS_BitacoraInfo Bitacora, CLS_CompaniaInfo Company, FileInfo File, DataRow PortalRow)
        {
            try
            {
                CLS_IoXML_BAL Reader = new CLS_IoXML_BAL { FacturakInfo = Company, AgrupacionesList = new CLS_AgrupacionesBAL().GetAgreupacionesDefault() };
                Maestra.XML = Reader.ReadTextFile(File.FullName);
                CLS_gComprobanteInfo Comprobante;
                if (GetVersionComprobante(Maestra.XML) == "3.3")
                {
                    cfdv3_3.Comprobante Cfdi = cfdv3_3.Comprobante.LoadFromFile(File.FullName);
                    Maestra = Reader.GetXMLInfo3_3(Maestra, Cfdi, Bitacora);
                    Comprobante = Reader.CreategComprobanteObject3_3(null, Cfdi, File.FullName);
                }
                else
                {
                    cfdv3_2.Comprobante Cfdi = cfdv3_2.Comprobante.LoadFromFile(File.FullName);
                    Maestra = Reader.GetXMLInfo(Maestra, Cfdi, Bitacora);
                    Comprobante = CLS_IoXML_BAL.CreategComprobanteObject(null, Cfdi, File.FullName);
                }
                Maestra.Cancelado = PortalRow["Estado"].ToString().ToUpper() == "CANCELADO";

                Func<string, string> Book = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName;
                int IdComercioExterior = 0;
                string Result = new CLS_gMaestraSAT_DAL { ConnectionString = ConnectionString }.Save2(
                    Maestra, Comprobante, Reader.GetImpuestosTrasladados(), Reader.GetImpuestosRetenidos(), Book("Aud_ImpuestosTraslados"), Book("Aud_ImpuestosRetenciones"),
                    Book("gComprobanteSATENC"), Book("gComprobanteSATENC_D"), Book("Aud_ImpuestoProducto"), Book("ComplementosPagosPagoSAT"), Book("ComplementosPagosDoctoRelacionadoSAT"),
                    Book("ComplementosPagosImpuestosSAT"), Book("ComplementosPagosRetencionSAT"), Book("ComplementosPagosTrasladoSAT"), ref IdComercioExterior, Reader.GetPagos(),
                    new List<CFDLib.Entities.Complementos.Nomina12.NominaEntity>(), "", null, null, Reader.GetComercioExteriorList(), Book("ComercioExteriorSAT"),
                    Book("ComercioExteriorMercanciaSAT"), Book("MercanciaDescripcionEspecificaSAT"), null, "", null, "", "", null, "");
                if (!string.IsNullOrEmpty(Result))
                    throw new Exception(Result);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ImportComprobante: {0}", ex.Message));
            }
        }

        #endregion
    }
}
