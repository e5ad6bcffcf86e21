/*
 * Tests two Braletra.Core.Helper classes. StatusProgressDialog must signal its end event without
 * any user action. ThreadedServiceHost must serve a net.tcp WCF contract from construction until
 * Stop. IEchoContract and EchoService are the minimal contract and implementation that the second
 * test calls through a client channel.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Braletra.Core.Helper;
using Xunit;

namespace Braletra.Tests
{
    [ServiceContract]
    public interface IEchoContract
    {
        [OperationContract]
        int Twice(int value);
    }

    public class EchoService : IEchoContract
    {
        public int Twice(int value)
        {
            return value * 2;
        }
    }

    public class CoreHelperTests
    {
        [Fact]
        public void StatusProgressDialog_EndsByItself_AndSignalsTheWaiter()
        {
            // DataExchanger.SendPresetChange waits on the event without a timeout
            EventWaitHandle endEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            // The event is passed by ref, so the wait below uses whatever handle the variable
            // holds after the constructor returns.
            new StatusProgressDialog(1, "Changing preset", ref endEvent, null, "Done").Show();

            // The 10 s bound turns a dialog that never ends into a failure instead of a hung run.
            Assert.True(endEvent.WaitOne(10000));
        }

        [Fact]
        public void ThreadedServiceHost_ServesTheContract_UntilStopped()
        {
            // A random port from 20000 to 39999 lowers the chance of a clash. The host takes the
            // port separately as well as inside the URL.
            string port = (20000 + new Random().Next(20000)).ToString();
            string url = string.Format("net.tcp://localhost:{0}/Echo", port);
            var host = new ThreadedServiceHost<EchoService, IEchoContract>(url, port, new NetTcpBinding());
            try
            {
                var factory = new ChannelFactory<IEchoContract>(new NetTcpBinding(), new EndpointAddress(url));
                // Getting 42 from 21 shows the call crossed the channel to EchoService.
                Assert.Equal(42, factory.CreateChannel().Twice(21));
                factory.Abort();
            }
            finally
            {
                // The host is stopped even when the call or the assertion fails.
                host.Stop();
            }
        }
    }
}
