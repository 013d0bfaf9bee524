using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmMprnoBD;
using Xunit;

namespace KNmMprnoBD.Tests
{
    /// <summary>
    /// Each test drives KNmMprno as a desktop program does, against the stand-in application
    /// server hosted in-process on a free loopback port.
    /// </summary>
    public class KNmMprnoTests : IDisposable
    {
        #region Declaraciones Globales
        readonly int port;
        ServiceHost host;
        #endregion

        public KNmMprnoTests()
        {
            // Port 0 makes the system choose a free port. The listener is stopped again so that
            // the host can bind that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServer.AppServer.Start(port);
        }

        public void Dispose()
        {
            // Abort also works when a test has already closed or replaced the host.
            host.Abort();
        }

        /// <summary>
        /// Set_Appserver then ProgramLogin with the given user, as the desktop programs start.
        /// </summary>
        KNmMprno Connect(string user)
        {
            KNmMprno server = new KNmMprno();
            server.Set_Appserver("localhost", port.ToString());
            object datos;
            string error;
            // The login result is ignored, so Connect("") returns a client whose login failed; the
            // reconnection test relies on that.
            server.ProgramLogin(new object[] { user }, out datos, out error);
            return server;
        }

        #region Trabajos

        [Fact]
        public void ProgramLoginKeepsTheUserOrGivesTheError()
        {
            KNmMprno server = new KNmMprno();
            server.Set_Appserver("localhost", port.ToString());
            object datos;
            string error;

            Assert.Equal(0, server.ProgramLogin(new object[] { "ana" }, out datos, out error));
            Assert.Equal(new object[] { "ana" }, datos);
            Assert.Equal(1, server.ProgramLogin(new object[] { "" }, out datos, out error));
            Assert.Contains("no user", error);
        }

        [Fact]
        public void GenericReturnsTheDataWithItsCount()
        {
            object datos;

            Assert.Equal(2, Connect("ana").Generic(new object[] { "a", 7 }, out datos));
            Assert.Equal(new object[] { "a", 7 }, datos);
        }

        [Fact]
        public void BuscarFechaServidorGivesTheServerDate()
        {
            // Client and host run on the same machine, so a one-minute window either way is
            // enough.
            Assert.InRange(Connect("ana").BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidasCompletes()
        {
            Connect("ana").ActualizarSalidas("NOMINA");
        }

        [Fact]
        public void BuscarPathProgramaArregloGivesAPathEachProgram()
        {
            object datos;

            Connect("ana").BuscarPathProgramaArreglo(new object[] { "NOMINA", "CARGOS" }, "programas", "A", "ana", out datos);
            // Path.Combine in the expectation keeps the separator right on every platform.
            Assert.Equal(new object[] { Path.Combine("programas", "NOMINA.exe"), Path.Combine("programas", "CARGOS.exe") }, datos);
        }

        [Fact]
        public void GenerarRMTCountsTheItems()
        {
            Assert.Equal(3, Connect("ana").GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void EjecutarSQLRunsUnderTheCompany()
        {
            KNmMprno server = Connect("ana");
            object datos;
            string error;

            server.AsignaEmpresa(new object[] { "E01" });
            Assert.Equal(0, server.EjecutarSQL(new object[] { "SELECT 1", "SELECT 2" }, out datos, out error));
            // Each statement comes back prefixed with the company set on this session.
            Assert.Equal(new object[] { "E01: SELECT 1", "E01: SELECT 2" }, datos);
        }

        [Fact]
        public void ProgresoReturnsWhatProcesarRecorded()
        {
            KNmMprno server = Connect("ana");
            object datos;
            string error;

            Assert.Equal(0, server.Procesar(new object[] { "P1", 2, 40, 9 }, out datos, out error));
            Assert.Equal(0, server.Progreso(new object[] { "P1", "E" }, out datos, out error));
            Assert.Equal(new object[] { 2, 40, 9 }, datos);
        }

        [Fact]
        public void AppServerCallsWorkOnTheRecords()
        {
            KNmMprno server = Connect("ana");
            int errores;
            int cuantos;
            object owner = null;
            object parametros = new object[] { "p" };

            Assert.Equal(DBNull.Value, server.AS_ApplyUpdates("Empleados", new object[] { "Ana", "Luis", "Marta" }, 0, out errores, ref owner));
            Assert.Equal(0, errores);
            Assert.Contains("Empleados", ((string)server.AS_GetProviderNames()).Split(','));
            // Count 2 takes the first two of three records. The { "p" } sent as Params is stored
            // for this provider and read back by AS_GetParams.
            Assert.Equal(new object[] { "Ana", "Luis" }, server.AS_GetRecords("Empleados", 2, out cuantos, 0, "", ref parametros, ref owner));
            Assert.Equal(2, cuantos);
            Assert.Equal(new object[] { "p" }, server.AS_GetParams("Empleados", ref owner));
            // Row is a zero-based index, so 2 picks "Marta".
            Assert.Equal("Marta", server.AS_RowRequest("Empleados", 2, 0, ref owner));
            Assert.Equal(new object[] { 5 }, server.AS_DataRequest("Empleados", new object[] { 5 }));
            server.AS_Execute("Empleados", "DELETE", ref parametros, ref owner);
            Assert.Equal("DELETE", owner);
        }

        [Fact]
        public void DisposeClosesTheChannel()
        {
            KNmMprno server = Connect("ana");
            object datos;

            // Disposing a client that never connected is expected not to throw.
            new KNmMprno().Dispose();
            server.Dispose();
            // After Dispose, a call is expected to surface as a COMException whose message starts
            // with the disposed-object exception's type name.
            Assert.StartsWith("System.ObjectDisposedException", Assert.Throws<COMException>(() => server.Generic(new object[] { 1 }, out datos)).Message);
        }
        #endregion

        #region Reglas y errores

        [Fact]
        public void DBNullInputIsSentAsAnEmptyString()
        {
            KNmMprno server = Connect("ana");
            int errores;
            int cuantos;
            object owner = null;
            object parametros = DBNull.Value;
            object datos;

            // This creates the provider "Nulos" so that later calls on it do not fault. A
            // non-array Delta is stored as one record.
            server.AS_ApplyUpdates("Nulos", "x", 0, out errores, ref owner);
            // A DBNull argument is expected to arrive as a one-element array holding "", so the
            // count is 1.
            Assert.Equal(1, server.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, datos);
            Assert.Equal(new object[] { "" }, server.AS_DataRequest("Nulos", DBNull.Value));
            // Count -1 asks for every record, and the DBNull Params is expected back as "".
            server.AS_GetRecords("Nulos", -1, out cuantos, 0, null, ref parametros, ref owner);
            Assert.Equal("", parametros);
            Assert.Equal(new object[] { "" }, server.AS_GetParams("Nulos", ref owner));
        }

        [Fact]
        public void FaultsAndBadInputBecomeCOMException()
        {
            KNmMprno server = Connect("ana");
            object owner = null;

            // The fault text from the server is expected in the COMException message.
            Assert.Contains("Unknown provider Nadie", Assert.Throws<COMException>(() => server.AS_GetParams("Nadie", ref owner)).Message);
            // Passing a string where an array is expected is expected to raise a COMException
            // whose message starts with InvalidCastException.
            Assert.StartsWith("System.InvalidCastException", Assert.Throws<COMException>(() => server.GenerarRMT("x")).Message);
        }

        [Fact]
        public void ProgramLoginWithTheServerStoppedReturnsTheChannelMessage()
        {
            KNmMprno server = Connect("ana");
            // Once the host is closed, login is expected to return 0 with datos 0 and the
            // channel's message in error, rather than throw.
            host.Close();
            object datos;
            string error;

            Assert.Equal(0, server.ProgramLogin(new object[] { "ana" }, out datos, out error));
            Assert.Equal(0, datos);
            Assert.NotEmpty(error);
        }

        [Fact]
        public void ADroppedChannelReconnectsWhereTheCodeSaysSo()
        {
            KNmMprno generic = Connect("ana");
            KNmMprno execute = Connect("ana");
            KNmMprno sql = Connect("ana");
            KNmMprno progreso = Connect("ana");
            KNmMprno records = Connect("ana");
            KNmMprno failed = Connect("");
            object datos;
            string error;
            int errores;
            int cuantos;
            object owner = null;
            object parametros = DBNull.Value;
            sql.AsignaEmpresa(new object[] { "E01" });
            progreso.Procesar(new object[] { "P2", 1, 10, 3 }, out datos, out error);
            records.AS_ApplyUpdates("Reconexion", "r", 0, out errores, ref owner);
            host.Close();
            host = AppServer.AppServer.Start(port);

            // Generic is expected to fail with a message asking the user to log in again, rather
            // than reconnect.
            Assert.EndsWith("ingrese nuevamente", Assert.Throws<COMException>(() => generic.Generic(new object[] { 1 }, out datos)).Message);
            Assert.Throws<COMException>(() => execute.AS_Execute("Reconexion", "x", ref parametros, ref owner));
            // owner stays null because the failed call never ran on the server.
            Assert.Null(owner);
            Assert.Equal(0, sql.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
            // EjecutarSQL reconnects, but the new session has no company, so the prefix is empty.
            Assert.Equal(new object[] { ": SELECT 1" }, datos);
            // Progreso reconnects and still finds P2 in the static process table.
            Assert.Equal(0, progreso.Progreso(new object[] { "P2", "E" }, out datos, out error));
            Assert.Equal(new object[] { 1, 10, 3 }, datos);
            // The record written before the restart is still there after reconnection.
            Assert.Equal(new object[] { "r" }, records.AS_GetRecords("Reconexion", -1, out cuantos, 0, "", ref parametros, ref owner));
            // Reconnecting repeats the failed empty-user login, so its error surfaces as a
            // COMException.
            Assert.Contains("no user", Assert.Throws<COMException>(() => failed.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error)).Message);
        }
        #endregion
    }
}
