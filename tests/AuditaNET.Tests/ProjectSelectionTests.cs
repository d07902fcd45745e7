using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.PROCNASA.GLOBAL;
using Xunit;

namespace AuditaNET.Tests
{
    public class ProjectSelectionTests
    {
        [Fact]
        public void ListedProjectFillsConfigWithSqlLoginConnectionStrings()
        {
            TestProjects.Select(1);

            Assert.Equal("1", CONFIG.ProjectCode);
            Assert.Equal("AuditaNET", CONFIG.ProjectName);
            Assert.Equal("0", CONFIG.LicenseCode);
            Assert.Equal("server=127.0.0.1,14333;uid=sa;pwd=AuditaNET;database=AuditaNET", CONFIG.SystemConnectionString);
            Assert.Equal(CONFIG.SystemConnectionString, CONFIG.CONN_STRING_BOOK);
            Assert.Equal(CONFIG.EstuderConnectionString, CONFIG.CONN_STRING_SIST);
            Assert.Equal(CONFIG.PassConnectionString, CONFIG.CONN_STRING_PASS);
            Assert.Equal("AuditaNET", CONFIG.CLAVE_SISTEMA);
        }

        [Fact]
        public void ProjectMissingFromProjectsSysIsNotFoundLocally()
        {
            // The program then asks the licence service and ends; a test stops here.
            Assert.Null(new CLS_Project().GetProjectFromSys(7));
            Assert.NotNull(new CLS_Project().GetProjectFromSys(1));
        }
    }
}
