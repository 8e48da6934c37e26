/*
 * Checks the order of the four lifecycle calls on an add-in activated in its own AppDomain.
 * TestAddIn makes the OnConnection call; the test then makes the other three through the contract.
 * LifecycleAddIn writes each call to the "Test" pane, which is why OnConnection, which creates the
 * pane, must come first.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using Xunit;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>Logs each call VEE makes, and what it was handed, to VEE's output window.</summary>
    public class LifecycleAddIn : IVeeExtensibility
    {
        private IOutputWindowPane m_log;

        public void OnConnection(IApplication application, IVeeExtensibility addin)
        {
            m_log = application.OutputWindow.CreatePane("Test");
            m_log.WriteLine("OnConnection " + application.Version + " " + AppDomain.CurrentDomain.FriendlyName);
            // Reads the adapter's private m_contract field by reflection and checks that it is a
            // transparent proxy, that is, the application contract crossed the domain boundary.
            m_log.WriteLine("application " + application.GetType().Name + " over a proxy: " + RemotingServices.IsTransparentProxy(application.GetType().GetField("m_contract", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(application)));
            // TestAddIn passes the add-in its own contract, so the add-in must see itself here.
            m_log.WriteLine("addin is this: " + ReferenceEquals(addin, this));
        }

        public void OnStartupComplete() { m_log.WriteLine("OnStartupComplete"); }
        public void OnBeginShutdown() { m_log.WriteLine("OnBeginShutdown"); }
        public void OnDisconnection() { m_log.WriteLine("OnDisconnection"); }
    }

    public class LifecycleTests
    {
        [Fact]
        public void VeeConnectsStartsAndShutsDownAnAddInInItsOwnAppDomain()
        {
            using (TestAddIn addIn = new TestAddIn(typeof(LifecycleAddIn)))
            {
                IVeeExtensibilityContract contract = (IVeeExtensibilityContract)addIn.Contract;
                contract.OnStartupComplete();
                contract.OnBeginShutdown();
                contract.OnDisconnection();

                Assert.Equal("OnConnection 9.3 LifecycleAddIn\n" +
                    "application IApplicationContractToViewAddInAdapter over a proxy: True\n" +
                    "addin is this: True\n" +
                    "OnStartupComplete\nOnBeginShutdown\nOnDisconnection\n", addIn.Log);
            }
        }
    }
}
