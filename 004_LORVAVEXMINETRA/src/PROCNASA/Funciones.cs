namespace LORVAVEX.PROCNASA
{
  /// <summary>
  /// Text helpers of the platform.
  /// </summary>
  public static class Funciones
  {
    /// <summary>
    /// The text cut to MaxLength characters, the last ones replaced by Ellipsis when it is longer.
    /// </summary>
    public static string StringLimit(string Text, int MaxLength, string Ellipsis)
    {
      if (Text == null || Text.Length <= MaxLength)
        return Text;
      return Text.Substring(0, MaxLength - Ellipsis.Length) + Ellipsis;
    }
  }
}
