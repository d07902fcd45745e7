namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
    /// <summary>
    /// One connection of the book Conf_Import_SP: an Oracle database of the external accounting
    /// system that receives the cancelled invoices of one origin (PROVEEDOR or CLIENTE).
    /// </summary>
    public class CLS_Conf_Import_SPInfo
    {
        public int Id { get; set; }
        public string Servidor { get; set; }
        public string USR { get; set; }
        public string Password { get; set; }
        public string DataBase { get; set; }
        public string Service_Name { get; set; }
        public string Puerto { get; set; }
        public string Protocolo { get; set; }
        public string Origen { get; set; }
        public string TablaCancelaciones { get; set; }
        public bool MultiEmpresa { get; set; }
        public string LicenciaM { get; set; }
        public int Id_Proyecto { get; set; }
    }
}
