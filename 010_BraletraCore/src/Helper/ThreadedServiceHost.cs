using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// Hosts the service TService with an endpoint for the contract TContract. The host is opened
    /// by the constructor on a thread of its own (no synchronization context of the caller, so the
    /// calls are not routed through the caller's message loop); Stop closes it.
    /// </summary>
    public class ThreadedServiceHost<TService, TContract>
    {
        private readonly ServiceHost _serviceHost;

        /// <summary>
        /// opens the service at url (e.g. net.tcp://localhost:5555/DSPAutomation); port is the
        /// port contained in url. A failure to open is thrown to the caller.
        /// </summary>
        public ThreadedServiceHost(string url, string port, Binding binding)
        {
            _serviceHost = new ServiceHost(typeof(TService), new Uri(url));
            _serviceHost.AddServiceEndpoint(typeof(TContract), binding, url);

            Exception openError = null;
            Thread hostThread = new Thread(() =>
            {
                try
                {
                    _serviceHost.Open();
                }
                catch (Exception e)
                {
                    openError = e;
                }
            });
            hostThread.IsBackground = true;
            hostThread.Start();
            hostThread.Join();

            if (openError != null)
            {
                _serviceHost.Abort();
                throw openError;
            }
        }

        /// <summary>
        /// closes the service
        /// </summary>
        public void Stop()
        {
            try
            {
                _serviceHost.Close();
            }
            catch (Exception)
            {
                _serviceHost.Abort();
            }
        }
    }
}
