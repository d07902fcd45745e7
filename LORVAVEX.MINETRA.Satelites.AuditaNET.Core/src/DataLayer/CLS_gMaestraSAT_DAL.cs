using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.ComercioExterior;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.Complementos.Pagos;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;
using cfdv3_2 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer
{
    /// <summary>
    /// Writes imported CFDIs into the SAT master book (gMaestraSAT) and the books of their header,
    /// concepts, taxes and complements, and marks them cancelled.
    /// </summary>
    public class CLS_gMaestraSAT_DAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        Dictionary<string, DataTable> Schemas = new Dictionary<string, DataTable>();

        /// <summary>
        /// Saves one CFDI (or one payment or payroll entry of it, under the UUID of Maestra) over any
        /// earlier import of that UUID: the master record, the header and concepts, the taxes, and the
        /// payments, payroll receipts, foreign trade, addenda and meal vouchers given. Returns "" or the error.
        /// </summary>
        public string Save2(CLS_gMaestraInfo Maestra, CLS_gComprobanteInfo Comprobante, List<CLS_ImpuestosTrasladosInfo> Traslados, List<CLS_ImpuestosRetencionesInfo> Retenciones,
                            string TablaTraslados, string TablaRetenciones, string TablaComprobante, string TablaComprobanteDetalle, string TablaImpuestoProducto,
                            string TablaPago, string TablaDoctoRelacionado, string TablaImpuestosPago, string TablaRetencionPago, string TablaTrasladoPago,
                            ref int IdComercioExterior, List<CLS_PagoSATInfo> Pagos, List<CFDLib.Entities.Complementos.Nomina12.NominaEntity> Nominas12, string TablaRecibos,
                            cfdv3_2.Comprobante CfdiNomina, CFDLib.Entities.NominaEntity Nomina, List<CLS_ComercioExteriorSATInfo> ComercioExterior,
                            string TablaCE, string TablaCEMercancia, string TablaCEDescripcion, CLS_AddendaNumOrden_Info Addenda, string TablaAddenda,
                            CLS_ValesDeDespensa_Info Vales, string TablaVales, string TablaValesDetalle, object Reservado, string TablaReservado)
        {
            try
            {
                string UUID = Maestra.uuid;
                string TablaMaestra = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName("gMaestraSAT");
                string Comprobantes = string.Format("SELECT NUM_DOC FROM {0} WHERE UUID = @UUID", TablaComprobante);
                string PagosUUID = string.Format("SELECT NUM_DOC FROM {0} WHERE ComprobanteIdSAT IN ({1})", TablaPago, Comprobantes);
                foreach (string Tabla in new[] { TablaDoctoRelacionado, TablaImpuestosPago, TablaRetencionPago, TablaTrasladoPago })
                    Execute(string.Format("DELETE FROM {0} WHERE OperacionIdSAT IN ({1})", Tabla, PagosUUID), UUID);
                Execute(string.Format("DELETE FROM {0} WHERE ComprobanteIdSAT IN ({1})", TablaPago, Comprobantes), UUID);
                foreach (string Tabla in new[] { TablaMaestra, TablaComprobante, TablaComprobanteDetalle, TablaImpuestoProducto, TablaTraslados, TablaRetenciones, TablaRecibos,
                                                 TablaCE, TablaCEMercancia, TablaCEDescripcion, TablaAddenda, TablaVales, TablaValesDetalle }.Where(x => !string.IsNullOrEmpty(x)))
                    Execute(string.Format("DELETE FROM {0} WHERE UUID = @UUID", Tabla), UUID);

                Insert(TablaMaestra, Row(Maestra));
                if (string.IsNullOrEmpty(Comprobante.Origen)) Comprobante.Origen = Maestra.Origen;
                int IdComprobante = Insert(TablaComprobante, Row(Comprobante));
                foreach (var Concepto in Comprobante.Conceptos ?? new List<Dictionary<string, object>>())
                    Insert(TablaComprobanteDetalle, With(Concepto, "UUID", UUID));
                foreach (var Impuesto in Comprobante.ImpuestosConceptos ?? new List<Dictionary<string, object>>())
                    Insert(TablaImpuestoProducto, With(Impuesto, "UUID", UUID));
                foreach (var Traslado in Traslados)
                    Insert(TablaTraslados, With(Row(Traslado), "UUID", UUID));
                foreach (var Retencion in Retenciones)
                    Insert(TablaRetenciones, With(Row(Retencion), "UUID", UUID));

                foreach (CLS_PagoSATInfo Pago in Pagos)
                {
                    Dictionary<string, object> Fila = new Dictionary<string, object>(Pago.Pago) { { "ComprobanteIdSAT", IdComprobante }, { "RFCSAT", Comprobante.RfcEmisor }, { "IsGeneratedSAT", false } };
                    int IdPago = Insert(TablaPago, Fila);
                    foreach (var Docto in Pago.DoctosRelacionados)
                        Insert(TablaDoctoRelacionado, With(Docto, "OperacionIdSAT", IdPago));
                    if (Pago.Impuestos != null)
                        Insert(TablaImpuestosPago, With(Pago.Impuestos, "OperacionIdSAT", IdPago));
                    foreach (var Traslado in Pago.Traslados)
                        Insert(TablaTrasladoPago, With(Traslado, "OperacionIdSAT", IdPago));
                    foreach (var Retencion in Pago.Retenciones)
                        Insert(TablaRetencionPago, With(Retencion, "OperacionIdSAT", IdPago));
                }

                List<CFDLib.Entities.NominaEntity> Recibos = Nominas12.Cast<CFDLib.Entities.NominaEntity>().ToList();
                if (Nomina != null && !string.IsNullOrEmpty(Nomina.Version)) Recibos.Add(Nomina);
                foreach (var Recibo in Recibos)
                {
                    Dictionary<string, object> Fila = Row(Recibo);
                    Fila["UUID"] = UUID;
                    Fila["RfcEmisor"] = CfdiNomina.Emisor.rfc;
                    Fila["RfcReceptor"] = CfdiNomina.Receptor.rfc;
                    Fila["NombreReceptor"] = CfdiNomina.Receptor.nombre;
                    Fila["Total"] = CfdiNomina.total;
                    Insert(TablaRecibos, Fila);
                }

                foreach (var Comercio in ComercioExterior)
                {
                    IdComercioExterior = Insert(TablaCE, With(Comercio.Campos, "UUID", UUID));
                    foreach (var Mercancia in Comercio.Mercancias)
                        Insert(TablaCEMercancia, With(With(Mercancia, "UUID", UUID), "IdComercioExterior", IdComercioExterior));
                    foreach (var Descripcion in Comercio.Descripciones)
                        Insert(TablaCEDescripcion, With(With(Descripcion, "UUID", UUID), "IdComercioExterior", IdComercioExterior));
                }

                if (Addenda != null && !string.IsNullOrEmpty(Addenda.NumOrden) && !string.IsNullOrEmpty(TablaAddenda))
                    Insert(TablaAddenda, With(Row(Addenda), "UUID", UUID));
                if (Vales != null && !string.IsNullOrEmpty(Vales.TipoOperacion))
                {
                    Insert(TablaVales, With(Row(Vales), "UUID", UUID));
                    foreach (var Concepto in Vales.Conceptos)
                        Insert(TablaValesDetalle, With(Concepto, "UUID", UUID));
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return string.Format("Save2: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The CFDIs received in the job that the SAT reports cancelled: [UUID, cancellation date or ""].
        /// </summary>
        public List<string[]> GetComprobanteCancelado(int SesionId)
        {
            try
            {
                DataTable Table = SqlHelper.ExecuteDatatable("SELECT UUID, DateCancellation FROM SATProcessCFDI WHERE SessionId = @SessionId AND CFDIType = 1 AND Cancelled = 1",
                                                             ConnectionString, new SqlParameter("@SessionId", SesionId));
                return Table.Rows.Cast<DataRow>().Select(x => new[] { x["UUID"].ToString(), x["DateCancellation"] == DBNull.Value ? "" : Convert.ToDateTime(x["DateCancellation"]).ToString("s") }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetComprobanteCancelado: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Marks the listed CFDIs ([UUID, cancellation date or ""]) cancelled in gMaestraSAT and gComprobanteSATENC.
        /// </summary>
        public void Save4(List<string[]> Cancelados)
        {
            try
            {
                CLS_SATProcess_DAL.SetStatusByUUIDs(Cancelados, "Cancelado");
                string Tabla = new CLS_MAESTRA { ConnectionString = ConnectionString }.GetHeaderTableName("gComprobanteSATENC");
                foreach (string[] Cancelado in Cancelados)
                    Execute(string.Format("UPDATE {0} SET Cancelado = 1 WHERE UUID = @UUID", Tabla), Cancelado[0]);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save4: {0}", ex.Message));
            }
        }

        void Execute(string Query, string UUID)
        {
            SqlHelper.ExecuteNonQuery(Query, ConnectionString, new SqlParameter("@UUID", UUID));
        }

        static Dictionary<string, object> With(Dictionary<string, object> Values, string Key, object Value)
        {
            return new Dictionary<string, object>(Values) { [Key] = Value };
        }

        //propiedades simples de una entidad por nombre de columna
        static Dictionary<string, object> Row(object Entity)
        {
            return Entity.GetType().GetProperties().Where(x => !(typeof(IEnumerable).IsAssignableFrom(x.PropertyType) && x.PropertyType != typeof(string)))
                         .ToDictionary(x => x.Name, x => x.GetValue(Entity));
        }

        /// <summary>
        /// Inserts the values whose key is a column of the table, converted to the column's type; returns the new NUM_DOC.
        /// </summary>
        int Insert(string Table, Dictionary<string, object> Values)
        {
            DataTable Schema;
            if (!Schemas.TryGetValue(Table, out Schema))
                Schemas[Table] = Schema = SqlHelper.ExecuteDatatable(string.Format("SELECT TOP 0 * FROM {0}", Table), ConnectionString);
            List<DataColumn> Columns = Values.Keys.Where(x => Schema.Columns.Contains(x) && !string.Equals(x, "NUM_DOC", StringComparison.OrdinalIgnoreCase)).Select(x => Schema.Columns[x]).Distinct().ToList();
            string Query = string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT SCOPE_IDENTITY()", Table,
                                         string.Join(", ", Columns.Select(x => x.ColumnName)), string.Join(", ", Columns.Select(x => "@p" + x.Ordinal)));
            SqlParameter[] Parameters = Columns.Select(x => new SqlParameter("@p" + x.Ordinal, Value(Values.First(v => string.Equals(v.Key, x.ColumnName, StringComparison.OrdinalIgnoreCase)).Value, x.DataType))).ToArray();
            object Id = SqlHelper.ExecuteScalar(Query, ConnectionString, Parameters);
            return Id == null || Id == DBNull.Value ? 0 : Convert.ToInt32(Id);
        }

        static object Value(object Value, Type Type)
        {
            if (Value == null || (Value is string && ((string)Value).Length == 0 && Type != typeof(string)))
                return DBNull.Value;
            return Convert.ChangeType(Value, Type, CultureInfo.InvariantCulture);
        }
    }
}
