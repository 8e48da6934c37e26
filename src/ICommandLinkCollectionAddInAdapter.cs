/*
 * Converts command link collections between contract and view form. If the input is an adapter
 * built on this side, it is unwrapped; otherwise a new adapter of the opposite kind is created.
 * The expander button adapters call it each time CommandLinks is read.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.AddIn.Pipeline;
    using System.Runtime.Remoting;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkCollectionAddInAdapter
    {
        internal static ICommandLinkCollection ContractToViewAdapter(ICommandLinkCollectionContract contract) 
        {
            // A local ICommandLinkCollectionViewToContractAddInAdapter wraps a view from this
            // side, so that view is returned directly. Remote proxies and all other types are
            // wrapped instead.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICommandLinkCollectionViewToContractAddInAdapter)))
            {
                return ((ICommandLinkCollectionViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new ICommandLinkCollectionContractToViewAddInAdapter(contract); 
        }

        internal static ICommandLinkCollectionContract ViewToContractAdapter(ICommandLinkCollection view)
        {
            // Only an exact type match counts here: a view that is this side's contract wrapper
            // returns its original contract.
            if (view.GetType().Equals(typeof(ICommandLinkCollectionContractToViewAddInAdapter)))
            {
                return ((ICommandLinkCollectionContractToViewAddInAdapter)view).GetSourceContract();
            }

            return new ICommandLinkCollectionViewToContractAddInAdapter(view); 
        }

    }
}
