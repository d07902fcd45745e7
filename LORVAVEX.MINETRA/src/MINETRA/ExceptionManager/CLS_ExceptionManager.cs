namespace LORVAVEX.MINETRA.ExceptionManager
{
    /// <summary>
    /// Exception handling of the platform; the SAT download screen imports this namespace and reports its
    /// errors itself, so it holds no logic yet.
    /// </summary>
    internal static class CLS_ExceptionManager
    {
    }
}
