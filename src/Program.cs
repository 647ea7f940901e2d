/*
 * Reads a binary column from one database row through the shared static connection, writes it to
 * the temp folder as Exito.pdf, sends it to the shell print verb, and reports success or the
 * exception message on the console.
 */
using System;

namespace SIGA_Print
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                if(args.Length == 0)
                {
                    args = new string[2] { "facturas", "" };
                }
                byte[] file = null;
                        conexion.conectar();
                        var rs = conexion.consulta("SELECT f_orden_compra from solicitudes_facturas where id = 1");
                        // consulta has already advanced the reader to its first row, so the column
                        // index below reads that row.
                        if (rs.HasRows)
                        {
                            // A null or non-binary column leaves file null, and PrintFile then
                            // throws, so this reports the error.
                            file =  rs["f_orden_compra"] as byte[];
                        }
                        conexion.desconectar();
                AOSfunciones.PrintFile(file, "Exito.pdf");
                Console.Write("EXCELENTE!");
            }
            catch(Exception ex)
            {
                Console.Write("ERROR: " + ex.Message); 
            }
        }

    }
}
