// Stand-in for the Microsoft.mshtml interop assembly (not served as a package): the one interface of
// the browser's document object model that the program uses, declared as the COM interface of the
// same GUID and dispatch ids, so a WebBrowser's HtmlElement.DomElement of a script element casts to it.
using System.Runtime.InteropServices;

namespace mshtml
{
    /// <summary>
    /// A script element of the page: its type and the script text it runs.
    /// </summary>
    [ComImport, Guid("3050F28B-98B5-11CF-BB82-00AA00BDCE0B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLScriptElement
    {
        [DispId(1006)] string text { set; get; }
        [DispId(1009)] string type { set; get; }
    }
}
