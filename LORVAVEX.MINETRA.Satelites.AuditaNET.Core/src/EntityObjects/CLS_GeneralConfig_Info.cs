namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// General configuration of AuditaNET (book GeneralConfig): the portal password, the automatic
    /// catalogue additions of the import, the search range settings and the download folders.
    /// </summary>
    public class CLS_GeneralConfig_Info
    {
        public int Id { get; set; }
        public string ContrasenaSAT { get; set; }
        public bool AutoImmportClient { get; set; }
        public bool AutoImmportSupplier { get; set; }
        public bool AutoImmportTrabajador { get; set; }
        public bool AutoImmportProduct { get; set; }
        public bool AutoImportSupplierProduct { get; set; }
        public bool AutoImportTrabajadorProduct { get; set; }
        public int IntervalDays { get; set; }
        public bool TryMonth { get; set; }
        public int PartDay1 { get; set; }
        public int PartDay2 { get; set; }
        public string FolderFacturasEmitidas { get; set; }
        public string FolderFacturasRecibidas { get; set; }
        public string DownloadZipPath { get; set; }
        public string FolderRetencionesEmitidas { get; set; }
        public string FolderRetencionesRecibidas { get; set; }
        //fecha contable de la importación: "Fecha de Timbrado" (o vacío) o la de emisión
        public string TipoFecha { get; set; }
    }
}
