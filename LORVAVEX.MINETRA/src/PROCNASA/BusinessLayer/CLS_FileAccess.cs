using System.IO;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Files on disk.
    /// </summary>
    public static class CLS_FileAccess
    {
        public static void WriteFile(string FileName, byte[] Data)
        {
            File.WriteAllBytes(FileName, Data);
        }
    }
}
