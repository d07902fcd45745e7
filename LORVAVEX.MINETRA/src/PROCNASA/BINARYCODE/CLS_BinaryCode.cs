namespace LORVAVEX.PROCNASA.BINARYCODE
{
    /// <summary>
    /// Binary helpers of the platform; the SAT download screen imports this namespace without using a type
    /// of it yet.
    /// </summary>
    internal static class CLS_BinaryCode
    {
    }
}
