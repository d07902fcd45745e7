namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects.ERP
{
    /// <summary>
    /// Folders of the ERP payments import (book ConfigERP): where the files are read, and where the
    /// loaded ones go when they load without or with errors.
    /// </summary>
    public class CLS_ConfigERPInfo
    {
        public string TxtPath { get; set; }
        public string ExitososPath { get; set; }
        public string ErroresPath { get; set; }
    }
}
