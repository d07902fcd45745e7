namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.SAT
{
    /// <summary>
    /// SAT entities of the eBook; the SAT download screen by RFC imports this namespace without using a
    /// type of it yet.
    /// </summary>
    internal static class CLS_SAT
    {
    }
}
