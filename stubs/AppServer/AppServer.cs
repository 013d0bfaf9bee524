// Stand-in for the application server (service IKNmMprnoWCF) that KNmMprno relays every request
// to. The real one is a whole host program this machine lacks; this one holds no database and
// computes each answer from what it was sent, keeping its records in memory for the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using KactusDiscovery;
using KNmMprnoBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IAppServerWcf
    {
        #region Declaraciones Globales
        static readonly Dictionary<string, List<object>> records = new Dictionary<string, List<object>>();
        static readonly Dictionary<string, object[]> parameters = new Dictionary<string, object[]>();
        static readonly Dictionary<string, object[]> processes = new Dictionary<string, object[]>();
        string user;
        string company;
        #endregion

        #region Host

        /// <summary>
        /// Starts the stand-in on net.tcp://localhost:{port}/ and returns its host.
        /// </summary>
        public static ServiceHost Start(int port)
        {
            ServiceHost host = new ServiceHost(typeof(AppServer));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IAppServerWcf),
                new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/");
            KnownTypesSerializerBehavior.Apply(endpoint.Contract);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Stand-in application server on net.tcp://localhost:" + args[0] + "/ (Ctrl+C stops it)");
            Thread.Sleep(Timeout.Infinite);
        }
        #endregion

        #region Funciones KNmMprno

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            if (string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
            {
                pStError = "Login failed: no user was given";
                return 1;
            }
            user = Convert.ToString(pDataIN[0]);
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            company = Convert.ToString(pDataIN[0]);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = new object[pDataIN.Length];
            pStError = "";
            for (int i = 0; i < pDataIN.Length; i++)
            {
                if (string.IsNullOrEmpty(Convert.ToString(pDataIN[i])))
                {
                    pStError = "Statement " + i + " is empty";
                    return 1;
                }
                pDataOUT[i] = company + ": " + pDataIN[i];
            }
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Console.WriteLine("ActualizarSalidas: " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = pArrPrograma.Select(programa => (object)Path.Combine(pStParams, programa + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            return pDataIN.Length;
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            pDataOut = pDataIn.Skip(1).Take(3).ToArray();
            pStError = "";
            lock (processes)
            {
                processes[Convert.ToString(pDataIn[0])] = pDataOut;
            }
            return 0;
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            lock (processes)
            {
                processes.TryGetValue(Convert.ToString(pDataIn[0]), out pDataOut);
            }
            pStError = pDataOut == null ? "Process " + pDataIn[0] + " has recorded nothing" : "";
            return pDataOut == null ? 1 : 0;
        }
        #endregion

        #region Funciones IAppServer

        /// <summary>
        /// The records of a provider; an unknown provider is a fault that names it.
        /// </summary>
        static List<object> Provider(string ProviderName)
        {
            List<object> provider;
            if (!records.TryGetValue(ProviderName, out provider))
            {
                throw new FaultException("Unknown provider " + ProviderName);
            }
            return provider;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            lock (records)
            {
                if (!records.ContainsKey(ProviderName))
                {
                    records[ProviderName] = new List<object>();
                }
                records[ProviderName].AddRange(Delta as object[] ?? new object[] { Delta });
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetProviderNames()
        {
            lock (records)
            {
                return string.Join(",", records.Where(provider => provider.Value.Count > 0).Select(provider => provider.Key));
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            lock (records)
            {
                object[] found = Provider(ProviderName).Take(Count == -1 ? int.MaxValue : Count).ToArray();
                parameters[ProviderName] = Params;
                RecsOut = found.Length;
                return found;
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            lock (records)
            {
                Provider(ProviderName);
                object[] kept;
                parameters.TryGetValue(ProviderName, out kept);
                return kept;
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            lock (records)
            {
                return Provider(ProviderName)[Convert.ToInt32(Row)];
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            lock (records)
            {
                Provider(ProviderName);
            }
            return Data;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            lock (records)
            {
                Provider(ProviderName);
            }
            Console.WriteLine("AS_Execute " + ProviderName + ": " + CommandText);
            OwnerData = CommandText;
        }
        #endregion
    }
}
