namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// A complement the import reads (book ComplementosConceptos): its element name and its label.
    /// </summary>
    public class CLS_CompConInfo
    {
        public string Elemento { get; set; }
        public string Nombre { get; set; }
    }
}
