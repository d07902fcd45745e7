namespace LORVAVEX.PROCNASA
{
    /// <summary>
    /// Text helpers of the platform.
    /// </summary>
    public static class Funciones
    {
        /// <summary>
        /// The text with each single quote doubled, as a T-SQL literal needs it.
        /// </summary>
        public static string sqlEscape(string Text)
        {
            return Text == null ? string.Empty : Text.Replace("'", "''");
        }

        /// <summary>
        /// The first Max characters of the text followed by Suffix when it is longer than Max.
        /// </summary>
        public static string StringLimit(string Text, int Max, string Suffix)
        {
            if (Text == null) return string.Empty;
            return Text.Length > Max ? Text.Substring(0, Max) + Suffix : Text;
        }
    }
}
