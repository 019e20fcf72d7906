using System.Diagnostics;

namespace VideoCompressor.Utils
{
    public static class Helper
    {
        /// <summary>
        /// Opens a link or file through the shell, e.g. a web address in the default browser.
        /// </summary>
        public static void CreateProcess(string link)
        {
            Process.Start(link);
        }
    }
}
