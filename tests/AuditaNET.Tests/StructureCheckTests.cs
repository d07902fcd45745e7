using System;
using System.Linq;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;

namespace AuditaNET.Tests
{
    public class StructureCheckTests
    {
        [Fact]
        public void CheckBuildsTheBooksProcedureAndReportOnANewDatabaseAndChangesNothingTheSecondTime()
        {
            TestProjects.SelectNew();

            int Created = new CHKAuditaNET().ExecuteAssemblyBookStructure();

            Assert.True(Created >= 10);
            foreach (string Table in new[] { "gMaestraSAT", "gComprobanteSATENC", "ComplementosPagosPagoSAT", "ComplementosPagosDoctoRelacionadoSAT", "Reports", "Books" })
                Assert.True(Db.Exists(Table), Table);
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'gMaestraSAT' AND COLUMN_NAME = 'id_origensat'")));
            Assert.True(Db.Exists("SP_ComprobantesConPagosSATDorvitec"));
            var Report = new CLS_ReportBAL().GetReport("AuditaNet_ComprobantesConPagoLinealDorvitec");
            Assert.Contains("FROM ComplementosPagosPagoSAT p", Report.SQLStatement);
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM ReportQuestions WHERE ReportId = @Id", new System.Data.SqlClient.SqlParameter("@Id", Report.Id))));

            CHKAuditaNET Second = new CHKAuditaNET();
            Assert.Equal(0, Second.ExecuteAssemblyBookStructure());
            Assert.All(Second.ProgressTable.Rows.Cast<DataRow>(), x => Assert.Equal("Existente", x["Estatus"]));
            Assert.Equal(Report.Id, new CLS_gMaestraSAT_BAL().GetOrCreateReporteComprobantesConPagoLineal());
        }

        [Fact]
        public void AFailingStepRollsBackTheWholeCheck()
        {
            TestProjects.SelectNew();
            // A report catalogue without its columns makes the report step fail after the books are made.
            Db.Scalar("CREATE TABLE Reports (Id int)");

            Exception Error = Assert.Throws<Exception>(() => new CHKAuditaNET().ExecuteAssemblyBookStructure());

            Assert.StartsWith("ExecuteAssemblyBookStructure:", Error.Message);
            Assert.Null(SqlHelper.CHKConnections);
            Assert.False(Db.Exists("gMaestraSAT"));
            Assert.False(Db.Exists("SP_ComprobantesConPagosSATDorvitec"));
        }
    }
}
