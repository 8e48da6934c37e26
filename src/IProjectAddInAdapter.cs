/*
 * Converts between project contracts and project views, unwrapping an existing adapter where
 * possible, so a round trip returns the original object rather than a chain of wrappers.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IProjectAddInAdapter
    {
        internal static IProject ContractToViewAdapter(IProjectContract contract)
        {
            // Only an in-AppDomain instance of exactly this adapter type is unwrapped; a remote
            // proxy or a subclass gets a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract)
                && contract.GetType().Equals(typeof(IProjectViewToContractAddInAdapter)))
                return ((IProjectViewToContractAddInAdapter)contract).GetSourceView();
            return new IProjectContractToViewAddInAdapter(contract);
        }

        internal static IProjectContract ViewToContractAdapter(IProject view)
        {
            // Exact type match again, so subclasses are wrapped; a null view throws on GetType.
            if (view.GetType().Equals(typeof(IProjectContractToViewAddInAdapter)))
                return ((IProjectContractToViewAddInAdapter)view).GetSourceContract();
            return new IProjectViewToContractAddInAdapter(view);
        }
    }
}
