using System;
using System.IO;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
  /// <summary>
  /// Reads CFDI XML files and maps them into the books' entity objects.
  /// </summary>
  public class CLS_IoXML_BAL
  {
    /// <summary>
    /// The whole text of a file (UTF-8 unless another encoding is given); empty when it is missing or
    /// cannot be read.
    /// </summary>
    public string ReadTextFile(string FileName, Encoding FileEncoding = null)
    {
      try
      {
        return File.Exists(FileName) ? File.ReadAllText(FileName, FileEncoding ?? Encoding.UTF8) : string.Empty;
      }
      catch (Exception ex)
      {
        Console.WriteLine(string.Format("ReadTextFile: {0}", ex.Message));
        return string.Empty;
      }
    }
  }
}
