using System;
using System.AddIn.Contract;
using Agilent.Vee.AddInSideAdapter;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using Vee;

namespace Agilent.Vee.AddInSideAdapter.Tests
{
    /// <summary>
    /// The add-in the tests drive: VEE activates it in its own AppDomain and connects it; the
    /// test then runs steps in that AppDomain against what the add-in was handed.
    /// </summary>
    public class RecordingAddIn : IVeeExtensibility
    {
        /// <summary>What OnConnection handed the add-in in its AppDomain.</summary>
        public static IApplication Application;
        public static IVeeExtensibility Self;

        public void OnConnection(IApplication application, IVeeExtensibility addin)
        {
            Application = application;
            Self = addin;
        }

        public void OnStartupComplete() { }
        public void OnBeginShutdown() { }
        public void OnDisconnection() { }

        /// <summary>Writes a line to VEE's "Test" pane, across the AppDomain boundary.</summary>
        public static void Log(string line)
        {
            // Asks for the "Test" pane on each call; the tests expect all lines to gather in that
            // one pane.
            Application.OutputWindow.CreatePane("Test").WriteLine(line);
        }
    }

    /// <summary>
    /// VEE's side: the stand-in application, and one add-in class activated in its own AppDomain
    /// by the loader, then connected.
    /// </summary>
    public sealed class TestAddIn : IDisposable
    {
        public readonly VeeApplication Vee = new VeeApplication();
        public readonly AppDomain Domain;
        public readonly IContract Contract;

        public TestAddIn() : this(typeof(RecordingAddIn))
        {
        }

        public TestAddIn(Type addInType)
        {
            // The new AppDomain is named after the type's short name. The add-in is loaded by
            // assembly path and full type name.
            Contract = AddInLoader.CreateInNewDomain(addInType.Name, out Domain).Activate(addInType.Assembly.Location, addInType.FullName);
            // Only lifecycle add-ins are connected here. An object contract, such as
            // ScaleObject's, gets its application through GetCurrentApplication instead.
            IVeeExtensibilityContract addIn = Contract as IVeeExtensibilityContract;
            if (addIn != null)
            {
                addIn.OnConnection(new IApplicationViewToContractAddInAdapter(Vee), addIn);
            }
        }

        /// <summary>Runs a step in the add-in's AppDomain.</summary>
        public void InAddIn(CrossAppDomainDelegate step)
        {
            // The step runs in the add-in's AppDomain, so any statics it touches are that domain's
            // copies. A lambda that captures locals needs a serializable closure, which the
            // compiler does not generate, so steps pass state through static fields.
            Domain.DoCallBack(step);
        }

        /// <summary>What the add-in wrote to VEE's "Test" pane.</summary>
        public string Log
        {
            get { return ((OutputWindowPane)Vee.OutputWindow.GetPane("Test")).Text.Replace(Environment.NewLine, "\n"); }
        }

        public void Dispose()
        {
            // Unloading drops the add-in domain's statics, such as Placed and Application, so each
            // test starts fresh.
            AppDomain.Unload(Domain);
        }
    }
}
