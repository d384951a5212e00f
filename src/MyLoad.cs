/*
 * Keeps one integer counter that the whole process shares.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using System.Management;
using System.Windows.Forms;
namespace allanor
{
    internal static class MyLoad
    {
        /// <summary>
        /// Starts at zero, and any code in the assembly can change it.
        /// </summary>
        public static int Count;
    }
}
