namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects
{
  /// <summary>
  /// A CFDI of the SAT master book (gMaestraSAT); FieldNames gives the columns of the book.
  /// </summary>
  public class CLS_gMaestraInfo
  {
    public class FieldNames
    {
    }
  }
}
