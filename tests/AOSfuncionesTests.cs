/*
 * Exercises the AOSfunciones file helpers against real temporary folders: reading a file into a
 * byte array, writing bytes into a folder or through a Save dialog, and writing to the temp folder
 * before handing the file to the shell to open or print. Each test uses its own uniquely named
 * folder or file name, so runs do not collide.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SIGA_Print;
using Xunit;

public class AOSfuncionesTests
{
    /// <summary>
    /// Sample content that is only compared byte for byte; it includes 0 and 255, so a round trip
    /// that altered extreme byte values would fail the comparisons.
    /// </summary>
    static readonly byte[] Bytes = { 37, 80, 68, 70, 0, 255 };

    static string NewFolder()
    {
        // A GUID without dashes makes the folder name unique, so files left by earlier runs cannot
        // make a read pass.
        string dir = Path.Combine(Path.GetTempPath(), "siga-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void FileToBlobReadsTheFileAndGivesNullForABlankOrMissingPath()
    {
        string file = Path.Combine(NewFolder(), "orden.pdf");
        File.WriteAllBytes(file, Bytes);
        Assert.Equal(Bytes, AOSfunciones.FileToBlob(file));
        Assert.Null(AOSfunciones.FileToBlob("  "));
        Assert.Null(AOSfunciones.FileToBlob(file + ".no"));
    }

    [Fact]
    public void SaveFileIntoAFolderWritesInsideIt()
    {
        string dir = NewFolder();
        AOSfunciones.SaveFile(Bytes, "orden.pdf", dir);
        Assert.Equal(Bytes, File.ReadAllBytes(Path.Combine(dir, "orden.pdf")));
    }

    [Fact]
    public void OpenFileAndPrintFileWriteToTempAndThrowTheShellFailure()
    {
        // Mono cannot hand a document to the shell, so both fail after the write and say so.
        string nombre = Guid.NewGuid().ToString("N") + ".pdf";
        Assert.Throws<Win32Exception>(() => AOSfunciones.OpenFile(Bytes, nombre));
        // The bytes are in the temp folder under the given name before the shell call fails, so
        // they can still be read back after the exception.
        Assert.Equal(Bytes, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), nombre)));

        nombre = Guid.NewGuid().ToString("N") + ".pdf";
        Assert.Throws<Win32Exception>(() => AOSfunciones.PrintFile(Bytes, nombre));
        Assert.Equal(Bytes, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), nombre)));
    }

    // Shows the Save dialog on its own thread and answers it with a key, as a user would.
    static bool SaveWithDialog(string nombre, string key)
    {
        bool saved = false;
        // SaveFile without a folder shows a dialog, which needs a single-threaded apartment
        // thread; running it off the test thread leaves this thread free to send keys.
        var thread = new Thread(() => saved = AOSfunciones.SaveFile(Bytes, nombre));
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // Blocks until a visible window with that title exists, so the key is not sent before the
        // dialog appears; the pause then gives it time to take focus.
        Process.Start("xdotool", "search --sync --onlyvisible --name \"Guardar Archivo\"").WaitForExit();
        Thread.Sleep(1000);
        Process.Start("xdotool", "key " + key).WaitForExit();
        // The 30 second cap stops a dialog that ignores the key from hanging the test run.
        Assert.True(thread.Join(30000), "the Save dialog did not close");
        return saved;
    }

    [Fact]
    public void SaveFileWithTheDialogWritesOnSaveAndReturnsFalseOnCancel()
    {
        // The file is read back under the full name, so the test passes only if the saved file
        // keeps both dots.
        string file = Path.Combine(NewFolder(), "orden.compra.pdf");
        Assert.True(SaveWithDialog(file, "Return"));
        Assert.Equal(Bytes, File.ReadAllBytes(file));

        file = Path.Combine(NewFolder(), "cancelada.pdf");
        // Escape cancels, so SaveFile reports false and no file is created.
        Assert.False(SaveWithDialog(file, "Escape"));
        Assert.False(File.Exists(file));
    }
}
