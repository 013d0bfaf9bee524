/*
 * Exposes a COM-visible class that forwards each call to a WCF service channel, converting the
 * loosely typed COM arguments (object, DBNull) into the object[] shapes the contract expects.
 * Set_Appserver must run first to build the channel, and ProgramLogin keeps its input so that
 * InicializaServer can later rebuild the channel and log in again with the same data. On
 * CommunicationException, AS_ApplyUpdates, AS_GetRecords, EjecutarSQL and Progreso reconnect this
 * way and retry once; on TimeoutException they do the same. AS_DataRequest, AS_GetProviderNames,
 * AS_GetParams and AS_RowRequest retry only on CommunicationException, while ProgramLogin and
 * Procesar report communication and timeout errors through their return value and error text
 * instead. Most other failures reach the COM caller as a COMException, and Dispose closes the
 * channel, or aborts it if it has faulted.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;



namespace KNmMprnoBD
{
    /// <summary>
    /// COM identity of the interface holding the non-IAppServer operations; COM clients bind to it
    /// by this GUID, so changing the GUID or the member order breaks clients compiled against it.
    /// </summary>
    [GuidAttribute("18018C86-4B8E-48E3-87D3-CDF067B2C427")]
    [ComVisible(true)]
    public interface IKNmMprno
    {
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
    

    
    /// <summary>
    /// AutoDual exposes the class's own members to COM as well, and the ProgId lets late-bound
    /// clients create it by name.
    /// </summary>
    [GuidAttribute("D0BAE0E3-87B6-49BB-818D-3E00464E15A3"),
    ClassInterface(ClassInterfaceType.AutoDual), ProgId("KNmMprnoBD.KNmMprno")]
    [ComVisible(true)]
    public class KNmMprno: IKNmMprno, Midas.IAppServer, IDisposable
    {
        #region Declaraciones Globales
        /// <summary>
        /// Service channel built by Set_Appserver; it is null until that call, so a service method
        /// called earlier throws NullReferenceException inside its try, which most methods report
        /// as a COMException carrying that type name.
        /// </summary>
        ServiceReference.IAppServerWcf  com;

        /// <summary>
        /// Text appended to the exception type name when a timeout or communication error is
        /// reported to the caller instead of retried.
        /// </summary>
        string MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Login input kept by ProgramLogin and replayed by InicializaServer when a call
        /// reconnects.
        /// </summary>
        private object g_data_in; 
        /// <summary>
        /// Receives the output of the re-login done by InicializaServer; nothing else reads it.
        /// </summary>
        private object g_data_out; 
        /// <summary>
        /// Error text from the re-login; InicializaServer puts it into the COMException when the
        /// login result is 1.
        /// </summary>
        private string g_Txterror; 
        /// <summary>
        /// The two values last given to Set_Appserver, kept so InicializaServer can build an
        /// identical channel.
        /// </summary>
        private string g_host; 
        private string g_port; 

        #endregion
    

        #region Constructores

        /// <summary>
        /// Creates no channel; Set_Appserver and then ProgramLogin are expected before other calls.
        /// </summary>
        public KNmMprno()
        {

            
        }
        #endregion

        #region Funciones SrvSISGE

        /// <summary>
        /// Rebuilds the channel from the stored values and logs in again with the stored input.
        /// Only a result of 1 counts as failure: ProgramLogin returns 0 when the login itself hits
        /// a communication or timeout error, so that case passes here and the caller's retry then
        /// runs on the new channel.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_host,g_port);
            if (this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Forwards the update to the service and turns a null result into DBNull.Value, so the COM
        /// caller receives a DBNull variant rather than a null reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {

            try
            {
                object oRetorno;

                 oRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (oRetorno == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return oRetorno;
                }
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Single retry after reconnecting. An exception thrown here is not caught by the
                // sibling catch clauses, so it reaches the caller unwrapped, not as a
                // COMException.
                InicializaServer();
                object oRetorno;
                oRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (oRetorno == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return oRetorno;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object oRetorno;
                oRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (oRetorno == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return oRetorno;
                }
            }
            catch (Exception ex)
            {
                // Type name and message are joined with no separator, so a caller sees the full
                // type name run straight into the message text.
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            

        }
        /// <summary>
        /// Normalises COM inputs before the call: a null CommandText becomes "", and a DBNull
        /// Params becomes "" and then, by the wrapping below, [""].
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is System.DBNull)
            {
                Params = "";
            }

            object[] x_params; 
            // Any non-array value, including the empty string that replaced DBNull above, is
            // wrapped as a one-element array because the service contract takes object[] by
            // reference.
            if (Params is object[])
            {
               x_params = (object[]) Params;
            }
            else 
            {
                x_params = new object[1]; 
                x_params[0] = Params;
            }

            try
            {
                object oRetorno;
                oRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref x_params, ref OwnerData);
                // After every successful call Params is reset to "", so any array the service
                // hands back through x_params does not reach the caller.
                Params = "";
                return oRetorno;

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and retries once with the same x_params; a failure in the retry
                // escapes unwrapped, as in AS_ApplyUpdates.
                InicializaServer();
                object oRetorno;
                oRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref x_params, ref OwnerData);
                Params = "";
                return oRetorno;

            }
            catch (TimeoutException)
            {
                InicializaServer();
                object oRetorno;
                oRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref x_params, ref OwnerData);
                Params = "";
                return oRetorno;

            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }               
        }
        /// <summary>
        /// Passes the data request through, replacing a DBNull argument with the one-element array
        /// [""].
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data)
        {

            object[] x_datos; 

            // Any non-DBNull value is cast directly to object[], so a scalar or other non-array
            // input throws InvalidCastException; the cast lies before the try, so the caller gets
            // that exception itself, not a COMException.
            if (!(Data is System.DBNull))
            {
                x_datos = (object[]) Data;
            } 
            else 
            {
                x_datos = new object[1]; 
                x_datos[0] = "";
            }

            try
            {
                return com.AS_DataRequest(ProviderName, x_datos);

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Only communication errors are retried; a second failure here is not converted to
                // a COMException.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, x_datos);

            }
            catch (TimeoutException ex)
            {
                // Timeouts are not retried here; they are reported with the inactivity message
                // instead of the exception's own text.
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }           
        }
        /// <summary>
        /// Same error mapping as AS_DataRequest: reconnect and retry once on a communication error,
        /// inactivity message on a timeout.
        /// </summary>
        public object AS_GetProviderNames()
        {

            try
            {
                return com.AS_GetProviderNames();

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();

            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }                  
        }
        /// <summary>
        /// OwnerData goes to the service by reference, and any value the service returns in it
        /// reaches the caller through the same ref.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);

            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }

        }
        /// <summary>
        /// Forwards the row request with the same retry-on-communication-error rule as
        /// AS_GetParams.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);

            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Unlike AS_GetRecords, Params is passed through unchanged with no DBNull conversion, and
        /// no error leads to a reconnect; a communication error surfaces as a COMException with
        /// only its message.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
                
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
                
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }   
           
                
         }

        #endregion
     
        
        #region Funciones de KNmMprno


        /// <summary>
        /// Sets the target of every later service call; the stored values make a reconnect reach
        /// the same endpoint.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {
            g_host = valueA;
            g_port = valueB;

            // The channel is replaced on every call, so the previous one is aborted first to
            // release its connection; the two values are also stored so a reconnect can build
            // the channel the same way.
            if (com != null)
            {
                ((IClientChannel)com).Abort();
            }
            // Abort and Dispose cast this channel to IClientChannel, so the wrapper's Channel must
            // implement that interface or those casts throw InvalidCastException.
            com = new KactusDiscovery.ServiceWrapper<ServiceReference.IAppServerWcf>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Funcion que permite hacer el login en el programa 
        /// </summary>
        /// <param name="p_data_in">
        /// Objeto que contiene los datos de entrada 
        /// </param>
        /// <param name="p_data_out">
        /// Objeto que contiene los datos de retorno  
        /// </param>
        /// <param name="p_txtError">
        /// Objeto donde esta el mensaje de error en caso de que exista 
        /// </param>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // The input is stored before the cast and the call, so even a failed login leaves
                // it in place for InicializaServer to replay.
                g_data_in = p_data_in;
                // A non-array input throws InvalidCastException here, which the last catch clause
                // turns into a COMException carrying only the message.
                object[] x_datos = (object[])p_data_in;
                object[] Resultado;
                // The service's integer result is returned as is; InicializaServer treats 1 as a
                // failed login.
                int xRetorno = com.ProgramLogin(x_datos, out Resultado, out p_txtError);
                p_data_out = Resultado;
                return (xRetorno);

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Communication errors do not throw: the method returns 0, sets the output to a
                // boxed integer 0 instead of an array, and passes the message back through
                // p_txtError.
                p_data_out = 0;
                p_txtError = ex.Message;
                return (0);

            }
            catch (TimeoutException ex)
            {
                // Timeouts are handled the same way as communication errors: return 0 with the
                // message in p_txtError.
                p_data_out = 0;
                p_txtError = ex.Message;
                return (0);

            }
            catch (Exception ex) 
            {
                throw new COMException(ex.Message);
            }
        }

        /// <summary>
        /// Funcion que permite ejecutar peticiones de datos genericas al servidor 
        /// </summary>
        /// <param name="pDataIN">
        /// Objeto que contiene los datos de entrada 
        /// </param>
        /// <param name="pDataOUT">
        /// Objeto que contiene los datos de retorno 
        /// </param>
        public int Generic(object pDataIN, out object pDataOUT)
        {
            //Convert object entrada to objectarray
            object[] x_datos; 
            // DBNull becomes [""]; any other value is cast to object[] before the try, so a
            // non-array input throws InvalidCastException to the caller without being wrapped.
            if (pDataIN is System.DBNull)
            {
                x_datos = new object[1]; 
                x_datos[0] = "";
            } 
            else 
            {
                x_datos = (object[])pDataIN; 
            }

             try
            {
                object[] Resultado;
                int xRetorno = com.Generic(x_datos, out Resultado);
                pDataOUT = Resultado;
                return (xRetorno);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Communication errors are not retried here and are reported with the inactivity
                // message, the same as timeouts.
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
            
            
        }


        /// <summary>
        /// Función que buscar la fecha del servidor
        /// </summary>
        /// <returns>DateTime con la fecha del servidor</returns>
        public System.DateTime BuscarFechaServidor()
        {
            // No reconnect on any error; from this method on, messages put two spaces between the
            // exception type name and the text.
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
            
            
        }

        /// <summary>
        /// Actualizar estado de las salidas 
        /// </summary>
        /// <param name="pStCodProg">Código del programa</param>
        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // Any failure of this call reaches the caller as a COMException; nothing is
                // retried.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
            
        }

        /// <summary>
        /// Funcion que permite buscar el path de un programa 
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                // The cast sits inside the try, so a non-array input becomes a COMException whose
                // text starts with the InvalidCastException type name.
                object[] x_datos = (object[])pArrPrograma;
                object[] Resultado;
                com.BuscarPathProgramaArreglo(x_datos, pStParams, pStTipUsua, pStCodUsua, out Resultado);
                // On success the output is the array the service returned; on any exception no
                // value is produced because the method throws.
                pDataOUT = Resultado;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
            

        }

        /// <summary>
        /// Función que solicita al servidor la generación del RMT
        /// </summary>
        /// <param name="pDataIN">Objeto que contiene los datos de entrada </param>
        public int GenerarRMT(object pDataIN)
        {
     
            try
            {
                // The service's integer result is returned unchanged; a non-array input fails in
                // the cast and is reported as a COMException.
                object[] x_datos = (object[])pDataIN;
                return com.GenerarRMT(x_datos);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }


        }

        /// <summary>
        /// Función que permite asignar la empresa en el servidor 
        /// </summary>
        /// <param name="pDataIN">Objeto que contiene los datos de entrada </param>
        public void AsignaEmpresa(object pDataIN) 
        {
            try 
            {
                // Same cast and error mapping as GenerarRMT, with no result returned.
                object[] x_datos = (object[])pDataIN;
                com.AsignaEmpresa(x_datos);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + MensajeInactividad);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }               
        }

        /// <summary>
        /// Ejecutar un comando o varios comandos Select
        /// </summary>
        /// <param name="pDataIN">
        /// Objeto que contiene los datos de entrada 
        /// </param>
        /// <param name="pDataOUT">
        /// Objeto que contiene los datos de retorno 
        /// </param>
        /// <param name="pStError">
        /// Objeto que contiene los errores producidos durante la ejecución del comando Si se produce
        /// </param>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {

               
                // A non-array input fails here, inside the try, and reaches the caller as a
                // COMException with the type name.
                object[] x_datos = (object[])pDataIN;
                object[] Resultado;
                int xRetorno = com.EjecutarSQL(x_datos, out Resultado, out pStError);
                pDataOUT = Resultado;
                return (xRetorno);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects, casts the input again and retries once; if the retry fails, its
                // exception escapes unwrapped.
                InicializaServer();
                object[] x_datos = (object[])pDataIN;
                object[] Resultado;
                int xRetorno = com.EjecutarSQL(x_datos, out Resultado, out pStError);
                pDataOUT = Resultado;
                return (xRetorno);

            }
            catch (TimeoutException)
            {
                // Timeouts get the same reconnect-and-retry path as communication errors.
                InicializaServer();
                object[] x_datos = (object[])pDataIN;
                object[] Resultado;
                int xRetorno = com.EjecutarSQL(x_datos, out Resultado, out pStError);
                pDataOUT = Resultado;
                return (xRetorno);

            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }

        }

        /// <summary>
        /// Esta función tiene el objetivo de registrar la secuencia del proceso que se esta ejecutando.
        /// </summary>
        /// <param name="pDataIn">Datos de entrada donde se paran parametros como [0]=cCodProc [1]=Secuencia [2]=Progreso [3]=Tiempo] </param> 
        /// <param name="pStError">String de salida con las descripción del error</param>
        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                // The cast is inside the try, so a non-array input is reported as a COMException.
                object[] x_datos = (object[])pDataIn;
                object[] Resultado;
                int xRetorno = com.Procesar(x_datos, out Resultado, out pStError);
                pDataOut = Resultado;
                return (xRetorno);

            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Like ProgramLogin, a communication error returns 0 with a boxed integer 0 as
                // output and the message in pStError, instead of reconnecting.
                pDataOut = 0;
                pStError = ex.Message;
                return (0);

            }
            catch (TimeoutException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return (0);

            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Esta función tiene el objetivo de registrar la secuencia del proceso que se esta ejecutando.
        /// </summary>
        /// <param name="pDataIn">Datos de entrada donde se paran parametros como [0]=cCodProc [1]=Evento]</param>
        /// <param name="pDataOut">Esta variable tiene la infomación referente al tiempo o al progreso del proceso</param>
        /// <param name="pStError">String de salida con las descripción del error</param>
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {

            try
            {

                // A non-array input fails in this cast and reaches the caller as a COMException.
                object[] x_datos = (object[])pDataIn;
                object[] Resultado;
                int xRetorno = com.Progreso(x_datos, out Resultado, out pStError);
                pDataOut = Resultado;
                return (xRetorno);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Unlike Procesar, this method reconnects and retries once on communication errors
                // and timeouts; a failure in the retry escapes unwrapped.
                InicializaServer();
                object[] x_datos = (object[])pDataIn;
                object[] Resultado;
                int xRetorno = com.Progreso(x_datos, out Resultado, out pStError);
                pDataOut = Resultado;
                return (xRetorno);

            }
            catch (TimeoutException)
            {
                InicializaServer();
                object[] x_datos = (object[])pDataIn;
                object[] Resultado;
                int xRetorno = com.Progreso(x_datos, out Resultado, out pStError);
                pDataOut = Resultado;
                return (xRetorno);

            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Does nothing when Set_Appserver was never called.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                // Close on a faulted WCF channel throws, so a faulted channel is aborted, while a
                // healthy one is closed so it shuts down gracefully.
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }

        }
        #endregion 
        
        
    }
}
