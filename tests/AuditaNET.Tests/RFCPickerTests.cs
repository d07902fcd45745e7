using System.Data;
using System.Linq;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer;
using Xunit;

namespace AuditaNET.Tests
{
    public class RFCPickerTests
    {
        [Fact]
        public void TheRFCsOfEachSourceComeFromTheImportedInvoices()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            Seed("U1", "I", "AAA010101AAA", "CCC010101CC2", "Clientes");
            Seed("U2", "I", "AAA010101AAA", "CCC010101CC1", "Clientes");
            Seed("U3", "I", "AAA010101AAA", "CCC010101CC1", "Clientes");
            Seed("U4", "N", "AAA010101AAA", "TRAB800101AB1", "Clientes");
            Seed("U5", "I", "PPP010101PP1", "AAA010101AAA", "Proveedores");

            CLS_ComprobanteBAL Comprobantes = new CLS_ComprobanteBAL();
            Assert.Equal(new[] { "CCC010101CC1", "CCC010101CC2" }, RFCs(Comprobantes.GetRFCs("Clientes")));
            Assert.Equal(new[] { "TRAB800101AB1" }, RFCs(Comprobantes.GetRFCs("Recibos de Nómina")));
            Assert.Equal(new[] { "PPP010101PP1" }, RFCs(Comprobantes.GetRFCs("Proveedores")));
            Assert.Equal("Nombre CCC010101CC1", Comprobantes.GetRFCs("Clientes").Rows[0]["Nombre"]);
        }

        static void Seed(string Uuid, string Tipo, string Emisor, string Receptor, string Origen)
        {
            Db.Insert("gComprobanteSATENC", new { UUID = Uuid, TipoDeComprobante = Tipo, RfcEmisor = Emisor, NombreEmisor = "Nombre " + Emisor, RfcReceptor = Receptor, NombreReceptor = "Nombre " + Receptor, Origen, Cancelado = false });
        }

        static string[] RFCs(DataTable Table) => Table.Rows.Cast<DataRow>().Select(x => x["RFC"].ToString()).ToArray();
    }
}
