namespace AuditaNET.Classes
{
    /// <summary>
    /// Holds only nested constants; the portal pages and the logout link are grouped under SATLinks
    /// so callers refer to them by name instead of repeating the addresses.
    /// </summary>
    public class CLS_SATThreadControl
    {
        /// <summary>
        /// Diferentes links que pueden ser necesarios durante el proceso 
        /// </summary>
        public class SATLinks
        {
            public const string MainPage = "https://portalcfdi.facturaelectronica.sat.gob.mx/"; // página principal
            public const string FIELPage = "https://cfdiau.sat.gob.mx/nidp/app/login?id=SATx509Custom";
            public const string InvoicePage = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaEmisor.aspx/"; // página para buscar facturas como emisor
            public const string ReceivedPage = "https://portalcfdi.facturaelectronica.sat.gob.mx/ConsultaReceptor.aspx/"; // página para buscar facturas como receptor
            public const string LogoutPartPage = "https://cfdiau.sat.gob.mx/nidp/lofc.jsp"; // parte antes del logoff
            public const string LoginPartPage = "https://cfdiau.sat.gob.mx/nidp/wsfed/ep?id=SATUPCFDiCon"; // parte antes del login
            /// <summary>
            /// Relative path, not a full address, so it has to be combined with a base page before
            /// it is requested.
            /// </summary>
            public const string LogoutLink = "/logout.aspx?salir=y"; // para salir de la página
        }
    }
}
