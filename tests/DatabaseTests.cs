/*
 * Runs against a live database through the static conexion helper. Tests write rows, run the
 * program's entry point with its console captured, and check both the printed text and the file
 * left in the temp folder. Others check that insert returns affected row counts, that @param1,
 * @param2 and so on take array items in order, and that conectar may be called on an open
 * connection.
 */
using System;
using System.IO;
using SIGA_Print;
using Xunit;

// conexion is one static connection, so these tests never run at the same time.
[Collection("calrazo")]
public class DatabaseTests
{
    /// <summary>
    /// Swaps Console.Out for a StringWriter around the entry point call and restores it in finally,
    /// so later tests still write to the real console even if the program throws; the program gets
    /// an empty argument array.
    /// </summary>
    static string RunProgram()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            typeof(conexion).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void ProgramPrintsTheStoredOrderOfRequestOneOrReportsTheFailure()
    {
        byte[] orden = { 37, 80, 68, 70, 45, 0, 200, 10 };
        conexion.conectar();
        // REPLACE leaves exactly one row for id 1 with these bytes, whether or not an earlier run
        // left one.
        conexion.insert("REPLACE INTO solicitudes_facturas (id, f_orden_compra) VALUES (@param1, @param2)", new object[] { 1, orden });
        conexion.desconectar();

        // The order is written, then Mono refuses the shell's Print hand-off, which is reported.
        Assert.Equal("ERROR: Access denied", RunProgram());
        // The program writes Exito.pdf in the temp folder, and it must hold exactly the stored
        // bytes.
        Assert.Equal(orden, File.ReadAllBytes(Path.Combine(Path.GetTempPath(), "Exito.pdf")));

        conexion.conectar();
        conexion.insert("UPDATE solicitudes_facturas SET f_orden_compra = NULL WHERE id = 1");
        conexion.desconectar();
        // With the column NULL, only the start of the failure message is compared.
        Assert.StartsWith("ERROR: Value cannot be null.", RunProgram());
    }

    [Fact]
    public void ProgramReportsAMissingTable()
    {
        conexion.conectar();
        // The connection stays open here; the finally block calls conectar again, which reopens
        // it, and then renames the table back so later tests find it.
        conexion.insert("RENAME TABLE solicitudes_facturas TO solicitudes_facturas_fuera");
        try
        {
            Assert.Equal("ERROR: Table 'calrazo.solicitudes_facturas' doesn't exist", RunProgram());
        }
        finally
        {
            conexion.conectar();
            conexion.insert("RENAME TABLE solicitudes_facturas_fuera TO solicitudes_facturas");
            conexion.desconectar();
        }
    }

    [Fact]
    public void InsertAndConsultaWithAndWithoutParameters()
    {
        conexion.conectar();
        conexion.insert("CREATE TEMPORARY TABLE prueba (id INT, nombre VARCHAR(20))");
        // The four values fill @param1 to @param4 in array order, and insert returns the number of
        // rows affected, two here.
        Assert.Equal(2, conexion.insert("INSERT INTO prueba VALUES (@param1, @param2), (@param3, @param4)", new object[] { 1, "uno", 2, "dos" }));

        var rs = conexion.consulta("SELECT nombre FROM prueba WHERE id = @param1", new object[] { 2 });
        // Read is never called, so consulta must return the reader already on its first row.
        Assert.Equal("dos", rs["nombre"]);
        rs.Close();

        rs = conexion.consulta("SELECT COUNT(*) FROM prueba");
        // COUNT(*) comes back as a 64-bit integer, hence 2L; the temporary table ends with the
        // session when desconectar runs.
        Assert.Equal(2L, rs.GetInt64(0));
        rs.Close();
        conexion.desconectar();
    }

    [Fact]
    public void ConectarOnAnOpenConnectionReopensIt()
    {
        conexion.conectar();
        conexion.conectar();
        var rs = conexion.consulta("SELECT DATABASE()");
        // DATABASE() returning calrazo shows that the reopened connection is usable and points at
        // the same schema.
        Assert.Equal("calrazo", rs.GetString(0));
        rs.Close();
        conexion.desconectar();
    }
}
