using System;
using System.Data;
using System.IO;
using System.Linq;
using AuditaNETDorvitec.Forms;
using Xunit;

namespace AuditaNET.Tests
{
    public class ComprobantesConPagosScreenTests
    {
        [Fact]
        public void SearchOfAMonthShowsItsPaymentsCreditNotesAndInvoices()
        {
            //importada por ANBN sin tipo de fecha: su mes es el del timbrado (abril), no el de la emisión (marzo)
            ImportarCFDISATTests.Job(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")), ImportarCFDISATTests.Cfdi33("UUID-0", "I", "1160", "", "2024-03-31T23:50:00", "2024-04-01T00:10:00"));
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
                Assert.Equal(0, OtherMonth.Tables["Pag"].Rows.Count + OtherMonth.Tables["NC"].Rows.Count);
                Assert.Equal("UUID-0", Assert.Single(OtherMonth.Tables["gMaestra"].Rows.Cast<DataRow>())["UUID"]);
            }
        }
    }
}
