namespace AuditaNET.Reports
{
    /// <summary>
    /// Holds the namespace that the FenreVik connection list imports; it has no member of its own.
    /// </summary>
    internal static class CLS_Reports { }
}
