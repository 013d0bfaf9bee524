/*
 * Runs the KNmMprno client from the command line with a host (args[0]), a port (args[1]) and an
 * optional user (args[2]), and prints each result. It logs in first. Only when the login returns 0
 * does it go on to pick a company, run SQL, write and read records, start and poll a process, and
 * read the server date. It disposes the client at the end, whatever the login gave.
 */
using System;
using KNmMprnoBD;

namespace Example
{
    /// <summary>
    /// A desktop program's first use of KNmMprno: Example.exe host port user
    /// </summary>
    class Example
    {
        static void Main(string[] args)
        {
            KNmMprno server = new KNmMprno();
            // Fewer than two arguments throw IndexOutOfRangeException here, before any request is
            // sent.
            server.Set_Appserver(args[0], args[1]);

            object datos;
            string error;
            // A missing third argument sends an empty user name rather than failing on args[2].
            int retorno = server.ProgramLogin(new object[] { args.Length > 2 ? args[2] : "" }, out datos, out error);
            Console.WriteLine("ProgramLogin: " + retorno + " " + Show(datos) + " " + error);
            // The remaining calls assume a session that has logged in, so they run only on a zero
            // return.
            if (retorno == 0)
            {
                // The company is chosen before EjecutarSQL, which runs in its context.
                server.AsignaEmpresa(new object[] { "EMPRESA01" });
                retorno = server.EjecutarSQL(new object[] { "SELECT * FROM EMPLEADOS", "SELECT * FROM CARGOS" }, out datos, out error);
                Console.WriteLine("EjecutarSQL: " + retorno + " " + Show(datos) + " " + error);

                int errores;
                object owner = null;
                // AS_GetRecords takes Params by reference, so it needs a variable rather than a
                // literal.
                object parametros = DBNull.Value;
                // The return value is ignored; only the error count is printed.
                server.AS_ApplyUpdates("EMPLEADOS", new object[] { "Ana", "Luis", "Marta" }, 0, out errores, ref owner);
                Console.WriteLine("AS_ApplyUpdates: " + errores + " errors");
                // Count 2 asks for at most two of the three names written above, and the number
                // actually read lands in retorno.
                object registros = server.AS_GetRecords("EMPLEADOS", 2, out retorno, 0, null, ref parametros, ref owner);
                Console.WriteLine("AS_GetRecords: " + retorno + " " + Show(registros));

                // Progreso finds the process by the same first element, "NOMINA".
                server.Procesar(new object[] { "NOMINA", 1, 50, 12 }, out datos, out error);
                retorno = server.Progreso(new object[] { "NOMINA", "P" }, out datos, out error);
                Console.WriteLine("Progreso: " + retorno + " " + Show(datos) + " " + error);

                Console.WriteLine("BuscarFechaServidor: " + server.BuscarFechaServidor());
            }
            server.Dispose();
        }

        static string Show(object datos)
        {
            // An array is shown element by element, so { "a", 7 } prints as "{a, 7}". Anything
            // else, including null, goes through Convert.ToString, which gives "" for null.
            object[] arreglo = datos as object[];
            return arreglo == null ? Convert.ToString(datos) : "{" + string.Join(", ", arreglo) + "}";
        }
    }
}
