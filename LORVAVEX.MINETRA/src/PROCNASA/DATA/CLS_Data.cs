namespace LORVAVEX.PROCNASA.DATA
{
    /// <summary>
    /// Data helpers of the platform; the SAT download screen by RFC reads its data through
    /// LORVAVEX.PROCNASA.DataAccess.SqlHelper, so this namespace holds no logic yet.
    /// </summary>
    internal static class CLS_Data
    {
    }
}
