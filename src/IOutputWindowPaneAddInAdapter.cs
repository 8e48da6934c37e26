/*
 * Converts output-window panes between contract and IOutputWindowPane view, returning the original
 * object when the input is already the opposite adapter and wrapping it otherwise.
 */
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowPaneAddInAdapter
    {
        internal static IOutputWindowPane ContractToViewAdapter(IOutputWindowPaneContract contract)
        {
            // Only a local object of exactly the adapter type is unwrapped, so a pane proxied from
            // another app domain always gets a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IOutputWindowPaneViewToContractAddInAdapter)))
            {
                return ((IOutputWindowPaneViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IOutputWindowPaneContractToViewAddInAdapter(contract);
        }

        internal static IOutputWindowPaneContract ViewToContractAdapter(IOutputWindowPane view)
        {
            // A null view throws NullReferenceException at GetType.
            if (view.GetType().Equals(typeof(IOutputWindowPaneContractToViewAddInAdapter)))
            {
                return ((IOutputWindowPaneContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IOutputWindowPaneViewToContractAddInAdapter(view);
        }
    }
}
