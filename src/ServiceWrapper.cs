using System;
using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Builds the client channel to the application server over net.tcp; the contract demands a
    /// session, which net.tcp gives.
    /// </summary>
    public class ServiceWrapper<T>
    {
        /// <summary>
        /// The channel that every request to the application server goes through.
        /// </summary>
        public T Channel { get; private set; }

        /// <param name="host">Host name or address of the application server</param>
        /// <param name="port">TCP port of the application server</param>
        public ServiceWrapper(string host, string port)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + host + ":" + port + "/"));
            KnownTypesSerializerBehavior.Apply(factory.Endpoint.Contract);
            Channel = factory.CreateChannel();
        }
    }
}
