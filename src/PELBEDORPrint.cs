using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SIGA_Print
{
    /// <summary>
    /// Sends files to a printer through the shell "Print" verb of the program registered for the
    /// extension.
    /// </summary>
    class PELBEDORPrint
    {
        public static class Impresora
        {
            [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern bool SetDefaultPrinter(string Name);
        }
        /// <summary>
        /// Imprime un documento en la impresora predeterminada de usuario
        /// </summary>
        /// <param name="file"></param>
        public static void imprimir(string file)
        {
            // Process.Start returns once the program is launched, not once printing ends, and the
            // program may keep running hidden.
            ProcessStartInfo info = new ProcessStartInfo(file);
            info.Verb = "Print";
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info)?.Dispose();
        }
        /// <summary>
        /// Imprime un documento en una impresora predefinida
        /// </summary>
        /// <param name="file"></param>
        /// <param name="printer"></param>
        public static void imprimir(string file, string printer)
        {
            // This changes the user's default printer for the whole system and leaves it changed;
            // an unknown name throws instead of printing to the previous default.
            if (!Impresora.SetDefaultPrinter(printer))
            {
                throw new Win32Exception();
            }
            ProcessStartInfo info = new ProcessStartInfo(file);
            info.Verb = "Print";
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process.Start(info)?.Dispose();
        }

    }
}
