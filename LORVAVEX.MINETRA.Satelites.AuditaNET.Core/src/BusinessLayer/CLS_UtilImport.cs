using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Gathers from imported CFDIs the clients, suppliers, employees and products the company does not
    /// have yet (books eClient, eTrabajador, eProduct, eProductSupplier, eProductTrabajador) and adds them.
    /// </summary>
    public class CLS_UtilImport
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;
        public CLS_BackgroundCallBack CallBack { get; set; }
        public CLS_CompaniaInfo CompanyInfo { get; set; }
        public bool ImportClient { get; set; }
        public bool ImportProduct { get; set; }
        public bool ImportSupplier { get; set; }
        public bool ImportSupplierProduct { get; set; }
        public bool ImportEmployee { get; set; }
        public bool ImportEmployeeConcept { get; set; }

        //book, columnas (la última no es llave) y valores
        readonly List<Tuple<string, string[], string[]>> Pending = new List<Tuple<string, string[], string[]>>();

        /// <summary>
        /// Gathers the entities of one CFDI's text: what the company issued gives its client (an employee on
        /// a payroll receipt) and the products (employee concepts); what it received gives the supplier and
        /// its products.
        /// </summary>
        public void ReadXML(string XML, int Index)
        {
            try
            {
                XmlDocument Document = new XmlDocument();
                Document.LoadXml(XML);
                XmlElement Root = Document.DocumentElement;
                XmlElement Emisor = Element(Root, "Emisor"), Receptor = Element(Root, "Receptor");
                bool Nomina = Document.GetElementsByTagName("*").Cast<XmlElement>().Any(x => x.LocalName == "Nomina");
                string Company = CompanyInfo == null ? string.Empty : CompanyInfo.Rfc;
                IEnumerable<XmlElement> Conceptos = Root.GetElementsByTagName("Concepto", Root.NamespaceURI).Cast<XmlElement>();
                if (string.Equals(Attribute(Emisor, "Rfc"), Company, StringComparison.OrdinalIgnoreCase))
                {
                    string Rfc = Attribute(Receptor, "Rfc");
                    if (Nomina)
                        Add(ImportEmployee, "eTrabajador", new[] { "RFC", "Nombre" }, Rfc, Attribute(Receptor, "Nombre"));
                    else
                        Add(ImportClient, "eClient", new[] { "RFC", "Tipo", "Nombre" }, Rfc, "Cliente", Attribute(Receptor, "Nombre"));
                    foreach (XmlElement Concepto in Conceptos)
                        if (Nomina)
                            Add(ImportEmployeeConcept, "eProductTrabajador", new[] { "RFC", "Codigo", "Descripcion" }, Rfc, Code(Concepto), Attribute(Concepto, "Descripcion"));
                        else
                            Add(ImportProduct, "eProduct", new[] { "Codigo", "Descripcion" }, Code(Concepto), Attribute(Concepto, "Descripcion"));
                }
                else if (string.Equals(Attribute(Receptor, "Rfc"), Company, StringComparison.OrdinalIgnoreCase))
                {
                    string Rfc = Attribute(Emisor, "Rfc");
                    Add(ImportSupplier, "eClient", new[] { "RFC", "Tipo", "Nombre" }, Rfc, "Proveedor", Attribute(Emisor, "Nombre"));
                    foreach (XmlElement Concepto in Conceptos)
                        Add(ImportSupplierProduct, "eProductSupplier", new[] { "RFC", "Codigo", "Descripcion" }, Rfc, Code(Concepto), Attribute(Concepto, "Descripcion"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ReadXML: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Adds the gathered entities that their book does not hold yet, then starts gathering anew.
        /// </summary>
        public void ImportData()
        {
            try
            {
                foreach (var Item in Pending)
                {
                    string[] Keys = Item.Item2.Take(Item.Item2.Length - 1).ToArray();
                    string Where = string.Join(" AND ", Keys.Select((x, i) => string.Format("{0} = @p{1}", x, i)));
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", Item.Item1, Where), ConnectionString, Parameters(Item.Item3))) == 0)
                        SqlHelper.ExecuteNonQuery(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Item.Item1, string.Join(", ", Item.Item2), string.Join(", ", Item.Item2.Select((x, i) => "@p" + i))),
                                                  ConnectionString, Parameters(Item.Item3));
                }
                Pending.Clear();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("ImportData: {0}", ex.Message));
            }
        }

        void Add(bool Import, string Book, string[] Columns, params string[] Values)
        {
            if (Import && !string.IsNullOrEmpty(Values[0]) && !string.IsNullOrEmpty(Values[Values.Length - 2])
                && !Pending.Any(x => x.Item1 == Book && x.Item3.Take(Values.Length - 1).SequenceEqual(Values.Take(Values.Length - 1))))
                Pending.Add(Tuple.Create(Book, Columns, Values));
        }

        static SqlParameter[] Parameters(string[] Values)
        {
            return Values.Select((x, i) => new SqlParameter("@p" + i, x ?? string.Empty)).ToArray();
        }

        static XmlElement Element(XmlElement Root, string Name)
        {
            return Root.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.LocalName == Name);
        }

        //atributo de 3.3 (Rfc) o de 3.2 (rfc)
        static string Attribute(XmlElement Element, string Name)
        {
            if (Element == null) return string.Empty;
            string Value = Element.GetAttribute(Name);
            return string.IsNullOrEmpty(Value) ? Element.GetAttribute(Name.Substring(0, 1).ToLower() + Name.Substring(1)) : Value;
        }

        static string Code(XmlElement Concepto)
        {
            string Code = Attribute(Concepto, "NoIdentificacion");
            return string.IsNullOrEmpty(Code) ? Attribute(Concepto, "ClaveProdServ") : Code;
        }
    }
}
