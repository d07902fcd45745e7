namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A report of the catalogue. ActualizarPorChk: the structure check may update it.
    /// </summary>
    public class CLS_ReportInfo
    {
        public enum eReportType
        {
            SQLStatement = 0
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public eReportType ReportType { get; set; }
        public string SQLStatement { get; set; }
        public bool ActualizarPorChk { get; set; } = true;
    }
}
