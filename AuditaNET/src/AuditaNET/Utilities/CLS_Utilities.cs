namespace AuditaNET.Utilities
{
    /// <summary>
    /// Helpers of the program; the SAT download screen by RFC imports this namespace, and the SAT session
    /// cookie is read by AuditaNET.XMLSATHandler, so it holds no logic yet.
    /// </summary>
    internal static class CLS_Utilities
    {
    }
}
