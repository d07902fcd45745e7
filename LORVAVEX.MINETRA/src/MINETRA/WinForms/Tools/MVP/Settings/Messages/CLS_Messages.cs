namespace LORVAVEX.MINETRA.WinForms.Tools.MVP.Settings.Messages
{
    /// <summary>
    /// Messages of the MVP settings screens; the SAT download screen imports this namespace without using
    /// a type of it yet.
    /// </summary>
    internal static class CLS_Messages
    {
    }
}
