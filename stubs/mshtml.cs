// Stand-in for IE's COM interop (mshtml), which does not exist off Windows. Only the names that
// A0daohang.add_iframe uses are declared; nothing implements them here.
namespace mshtml
{
    public interface DispHTMLDocument
    {
        dynamic parentWindow { get; }
    }

    public interface HTMLDocument : DispHTMLDocument
    {
    }

    public interface IHTMLFramesCollection2
    {
        int length { get; }
        object item(ref object pvarIndex);
    }

    public class HTMLWindow2Class
    {
        public dynamic document;
    }
}
