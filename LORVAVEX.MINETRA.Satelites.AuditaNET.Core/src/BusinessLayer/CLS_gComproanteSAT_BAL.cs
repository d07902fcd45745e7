namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
    /// <summary>
    /// Business layer of the CFDI header book (gComprobanteSATENC); CLS_ImportSAT only creates it, the
    /// import writes that book through CLS_gMaestraSAT_BAL.ImportComprobante.
    /// </summary>
    public class CLS_gComproanteSAT_BAL
    {
    }
}
