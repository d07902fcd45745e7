namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// Book and key column of the SAT master (gMaestraSAT) that CLS_gMaestraSAT_BAL reads by; the other
    /// columns are read into the CLS_gMaestraInfo properties of the same name.
    /// </summary>
    public class CLS_gMaestraSATFieldNames
    {
        public string Book { get; } = "gMaestraSAT";
        public string UUID { get; } = "UUID";
    }
}
