using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SIGA_Print
{
    /// <summary>
    /// Static helpers that move a byte array to and from disk. Callers pass the file name with its
    /// extension, since the shell picks the program by that extension.
    /// </summary>
    class AOSfunciones
    {
        /// <summary>
        /// Abre el archivo en programa por defecto de windows
        /// </summary>
        /// <param name="archivo">Array de bytes</param>
        /// <param name="nombre">Nombre del archivo incluyendo extension</param>
        public static void OpenFile(byte[] archivo, string nombre)
        {
            // Any failure (bad name, locked file, no associated program) throws to the caller.
            // The name is joined to the user's temp folder and a file of that name already
            // there is overwritten.
            nombre = Path.Combine(Path.GetTempPath(), nombre);
            File.WriteAllBytes(nombre, archivo);
            Process.Start(nombre);
        }

        /// <summary>
        /// Writes the bytes to the temp folder and hands the path to the shell print verb. Errors,
        /// such as a null array or a failed hand-off, throw to the caller.
        /// </summary>
        public static void PrintFile(byte[] archivo, string nombre)
        {
            nombre = Path.Combine(Path.GetTempPath(), nombre);
            File.WriteAllBytes(nombre, archivo);
            PELBEDORPrint.imprimir(nombre);
        }

        /// <summary>
        /// Guarda el archivo con cuadro de dialogo
        /// </summary>
        /// <param name="archivo">Array de bytes</param>
        /// <param name="nombre">Nombre del archivo incluyendo extension</param>
        public static bool SaveFile(byte[] archivo, string nombre)
        {
            // For "orden.compra.pdf" the split gives three parts and the last one, "pdf", becomes
            // the filter. A name without a dot or ending in a dot keeps "*".
            string[] getext = nombre.Split('.');
            string ext = "*";
            //si el arreglo se divide en mas de dos partes quiere decir quen tiene extension y se toma la ultima division como extension
            if (getext.Length > 1 && !string.IsNullOrWhiteSpace(getext[getext.Length - 1]))
            {
                ext = getext[getext.Length - 1];
            }
            // ShowDialog is modal, so this has to run on a thread that can show Windows Forms
            // dialogs.
            using (SaveFileDialog file = new SaveFileDialog())
            {
                file.Title = "Guardar Archivo";
                file.Filter = "Archivo|*." + ext;
                file.FileName = nombre;
                if (file.ShowDialog() == DialogResult.OK)
                {
                    // Returns true only after the write; an exception from WriteAllBytes reaches
                    // the caller instead of becoming false.
                    File.WriteAllBytes(file.FileName, archivo);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Guarda el archivo en un directorio previamente definido
        /// </summary>
        /// <param name="archivo">Array de bytes</param>
        /// <param name="nombre">Nombre del archivo incluyendo extension</param>
        public static void SaveFile(byte[] archivo, string nombre, string path)
        {
            // The path is used without a trailing separator and one backslash is added, so
            // "C:\docs" plus "a.pdf" gives "C:\docs\a.pdf".
            File.WriteAllBytes(path + @"\" + nombre, archivo);
        }
        /// <summary>
        /// Convierte un archivo en recibido por su directorio en un array de bytes
        /// </summary>
        /// <param name="directory">Directorio completo mas nombre de archivo y extensión</param>
        /// <returns>Array de Bytes</returns>
        public static byte[] FileToBlob(string directory)
        {
            // An empty or blank path and any read failure both give null, so callers cannot tell
            // them apart.
            if (string.IsNullOrWhiteSpace(directory))
            {
                return null;
            }
            else
            {
                try
                {
                    return File.ReadAllBytes(directory);
                }
                catch
                {
                    return null;
                }
            }
        }


    }
}
