using System;
using System.Data;
using System.Linq;
using AuditaNETDorvitec.Forms;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using Xunit;

namespace AuditaNET.Tests
{
    public class ComprobantesConPagosScreenTests
    {
        [Fact]
        public void SearchOfAMonthShowsItsPaymentsCreditNotesAndInvoices()
        {
            TestProjects.SelectNew();
            new CHKAuditaNET().ExecuteAssemblyBookStructure();
            MonthData.Seed();

            using (xANC260011 Screen = new xANC260011 { CurrentSatellite = xANC260011.SatelliteType.AuditaNET })
            {
                Screen.Show();
                DataSet Month = Screen.Consultar(2024, 3, "Clientes", false);

                Assert.Equal(new[] { "Pag", "NC", "gMaestra" }, Month.Tables.Cast<DataTable>().Take(3).Select(x => x.TableName));
                Assert.Equal("UUID-F1", Assert.Single(Month.Tables["Pag"].Rows.Cast<DataRow>())["UUIDFactura"]);
                Assert.Equal("UUID-NC", Assert.Single(Month.Tables["NC"].Rows.Cast<DataRow>())["UUID"]);
                DataRow Invoice = Assert.Single(Month.Tables["gMaestra"].Rows.Cast<DataRow>());
                Assert.Equal(600m, Convert.ToDecimal(Invoice["Pagado"]));

                Assert.Equal(2, Screen.Consultar(2024, 3, "Clientes", true).Tables["gMaestra"].Rows.Count);
                Assert.Equal("UUID-PR", Screen.Consultar(2024, 3, "Proveedores", false).Tables["gMaestra"].Rows[0]["UUID"]);
                DataSet OtherMonth = Screen.Consultar(2024, 4, "Clientes", true);
                Assert.Equal(0, OtherMonth.Tables["Pag"].Rows.Count + OtherMonth.Tables["NC"].Rows.Count + OtherMonth.Tables["gMaestra"].Rows.Count);
            }
        }
    }
}
