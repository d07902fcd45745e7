using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using CFDLib.Entities;
using cfdv3_2 = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects.cfdv3_2;
using Nomina12 = CFDLib.Entities.Complementos.Nomina12;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Reads the payroll receipts (Nómina 1.2 and 1.1 complements) of a CFDI into the payroll entities.
    /// </summary>
    public class CLS_ReciboSAT_BAL
    {
        /// <summary>
        /// One entity per Nomina 1.2 row of the CFDI read as a DataSet, with its employee's number and CURP.
        /// </summary>
        public List<Nomina12.NominaEntity> CreateNomina12Object3_3_List(DataSet Data, cfdv3_2.Comprobante Cfdi)
        {
            try
            {
                DataTable Receptor = Data.Tables.Cast<DataTable>().FirstOrDefault(x => x.TableName == "Receptor" && x.Namespace == "http://www.sat.gob.mx/nomina12");
                return Data.Tables["Nomina"].Rows.Cast<DataRow>().Select((Row, i) =>
                {
                    var Nomina = Fill(new Nomina12.NominaEntity(), Row.Table.Columns.Cast<DataColumn>().ToDictionary(x => x.ColumnName, x => Row[x].ToString()));
                    return Receptor != null && Receptor.Rows.Count > i ? Fill(Nomina, Receptor.Columns.Cast<DataColumn>().ToDictionary(x => x.ColumnName, x => Receptor.Rows[i][x].ToString())) : Nomina;
                }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CreateNomina12Object3_3_List: {0}", ex.Message));
            }
        }

        /// <summary>
        /// One entity per Nómina 1.1 complement of the file, its perceptions and deductions added up (taxed plus exempt).
        /// </summary>
        public List<NominaEntity> CreateNominaObject_List(string FileName, cfdv3_2.Comprobante Cfdi)
        {
            try
            {
                XmlDocument Document = new XmlDocument();
                Document.Load(FileName);
                return Document.GetElementsByTagName("Nomina", "http://www.sat.gob.mx/nomina").Cast<XmlElement>().Select(Element =>
                {
                    var Nomina = Fill(new NominaEntity(), Element.Attributes.Cast<XmlAttribute>().ToDictionary(x => x.Name, x => x.Value));
                    Nomina.TotalPercepciones = Total(Element, "Percepciones");
                    Nomina.TotalDeducciones = Total(Element, "Deducciones");
                    return Nomina;
                }).ToList();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("CreateNominaObject_List: {0}", ex.Message));
            }
        }

        static decimal Total(XmlElement Nomina, string Name)
        {
            return Nomina.ChildNodes.OfType<XmlElement>().Where(x => x.LocalName == Name)
                         .Sum(x => decimal.Parse(x.GetAttribute("TotalGravado"), CultureInfo.InvariantCulture) + decimal.Parse(x.GetAttribute("TotalExento"), CultureInfo.InvariantCulture));
        }

        //propiedades del entity con el nombre del atributo (sin distinguir mayúsculas)
        static T Fill<T>(T Entity, Dictionary<string, string> Values)
        {
            foreach (var Property in typeof(T).GetProperties())
            {
                string Key = Values.Keys.FirstOrDefault(x => string.Equals(x, Property.Name, StringComparison.OrdinalIgnoreCase));
                if (Key != null && !string.IsNullOrEmpty(Values[Key]))
                    Property.SetValue(Entity, Convert.ChangeType(Values[Key], Property.PropertyType, CultureInfo.InvariantCulture));
            }
            return Entity;
        }
    }
}
