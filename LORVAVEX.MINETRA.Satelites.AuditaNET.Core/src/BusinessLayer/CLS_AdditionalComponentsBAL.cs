using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Collects from a CFDI the clients, suppliers, employees and products that their books do not hold
    /// yet into the header tables of the review datasets, one row per new entity.
    /// </summary>
    public class CLS_AdditionalComponentsBAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        /// <summary>
        /// "Clientes": the receiver and the products; "Proveedores": the issuer and its products; "Recibos de
        /// Nómina": the employee and its concepts. The values follow the books' columns after Id.
        /// </summary>
        public void FillAdditionalBooks(string Origen, string FileName, ref CLS_BookDataset Clients, ref CLS_BookDataset Suppliers, ref CLS_BookDataset Workers,
                                        ref CLS_BookDataset Products, ref CLS_BookDataset SupplierProducts, ref CLS_BookDataset WorkerProducts)
        {
            try
            {
                XmlDocument Document = new XmlDocument();
                Document.Load(FileName);
                XmlElement Root = Document.DocumentElement;
                XmlElement Party = Root.ChildNodes.OfType<XmlElement>().FirstOrDefault(x => x.LocalName == (Origen == "Proveedores" ? "Emisor" : "Receptor"));
                string Rfc = Attribute(Party, "Rfc"), Nombre = Attribute(Party, "Nombre");
                if (Origen == "Clientes") Add(Clients, Rfc, "Cliente", Nombre);
                else if (Origen == "Proveedores") Add(Suppliers, Rfc, "Proveedor", Nombre);
                else if (Origen == "Recibos de Nómina") Add(Workers, Rfc, Nombre);
                else return;
                foreach (XmlElement Concepto in Root.GetElementsByTagName("Concepto", Root.NamespaceURI))
                {
                    string Codigo = Attribute(Concepto, "NoIdentificacion");
                    if (string.IsNullOrEmpty(Codigo)) Codigo = Attribute(Concepto, "ClaveProdServ");
                    if (Origen == "Clientes") Add(Products, Codigo, Attribute(Concepto, "Descripcion"));
                    else Add(Origen == "Proveedores" ? SupplierProducts : WorkerProducts, Rfc, Codigo, Attribute(Concepto, "Descripcion"));
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("FillAdditionalBooks: {0}", ex.Message));
            }
        }

        //la llave son todos los valores menos el último (nombre o descripción)
        void Add(CLS_BookDataset Dataset, params string[] Values)
        {
            DataTable Table = Dataset.HeaderTable;
            string[] Columns = Table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).Where(x => x != "Id").ToArray();
            int Keys = Values.Length - 1;
            if (Values.Take(Keys).Any(string.IsNullOrEmpty) || Table.Rows.Cast<DataRow>().Any(x => Enumerable.Range(0, Keys).All(i => x[Columns[i]].ToString() == Values[i])))
                return;
            string Where = string.Join(" AND ", Enumerable.Range(0, Keys).Select(i => string.Format("{0} = @p{1}", Columns[i], i)));
            if (Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("SELECT COUNT(*) FROM {0} WHERE {1}", Table.TableName, Where), ConnectionString,
                                                        Values.Take(Keys).Select((x, i) => new SqlParameter("@p" + i, x)).ToArray())) > 0)
                return;
            DataRow Row = Table.NewRow();
            for (int i = 0; i < Values.Length; i++)
                Row[Columns[i]] = Values[i];
            Table.Rows.Add(Row);
        }

        //atributo de 3.3 (Rfc) o de 3.2 (rfc)
        static string Attribute(XmlElement Element, string Name)
        {
            if (Element == null) return string.Empty;
            string Value = Element.GetAttribute(Name);
            return string.IsNullOrEmpty(Value) ? Element.GetAttribute(char.ToLower(Name[0]) + Name.Substring(1)) : Value;
        }
    }
}
