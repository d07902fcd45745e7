namespace LORVAVEX.PROCNASA.CONSTANTES
{
    /// <summary>
    /// Constants of the platform; the SAT download screen by RFC imports this namespace without using a
    /// constant of it yet.
    /// </summary>
    internal static class CLS_Constantes
    {
    }
}
