using System.Data;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// One step of a background job: its name (StepCustom: BEGIN, PROGRESS, MESSAGE, FINISHED, ERROR, ...),
    /// its messages and values.
    /// </summary>
    public class CLS_BackgroundResponseInfo
    {
        public string StepCustom { get; set; }
        public string MssgGral { get; set; }
        public string MssgDet { get; set; }
        public string MssgError { get; set; }
        public int IntValue { get; set; }
        public double DoubleValue { get; set; }
        public DataTable TableValue { get; set; }
    }
}
