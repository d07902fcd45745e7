namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A question that a report asks before it runs, bound to one parameter of its SQL.
    /// </summary>
    public class CLS_ReportQuestionInfo
    {
        public string FilterName { get; set; }
        public string FilterPrompt { get; set; }
        public string FieldType { get; set; }
        public string CompareOperator { get; set; }
        public bool Obligatorio { get; set; }
    }
}
