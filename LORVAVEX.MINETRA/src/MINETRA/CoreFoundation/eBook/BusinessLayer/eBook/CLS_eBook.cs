namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.eBook
{
    /// <summary>
    /// Business layer of the eBook catalogue; the SAT download screen imports this namespace without
    /// using a type of it yet.
    /// </summary>
    internal static class CLS_eBook
    {
    }
}
