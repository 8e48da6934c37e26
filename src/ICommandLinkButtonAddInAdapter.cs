/*
 * Converts single command link buttons between contract and view form. An adapter made on this
 * side is unwrapped back to the object it wraps, and any other input gets a new adapter around it.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.Runtime.Remoting;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkButtonAddInAdapter
    {
        internal static ICommandLinkButton ContractToViewAdapter(ICommandLinkButtonContract contract)
        {
            // The remoting test comes first, so the type comparison applies only to objects in
            // this application domain. A proxy for a remote contract always falls through to a new
            // adapter.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICommandLinkButtonViewToContractAddInAdapter)))
            {
                return ((ICommandLinkButtonViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new ICommandLinkButtonContractToViewAddInAdapter(contract); 
        }

        internal static ICommandLinkButtonContract ViewToContractAdapter(ICommandLinkButton view)
        {
            if (view.GetType().Equals(typeof(ICommandLinkButtonContractToViewAddInAdapter)))
            {
                return ((ICommandLinkButtonContractToViewAddInAdapter)view).GetSourceContract();
            }

            return new ICommandLinkButtonViewToContractAddInAdapter(view); 
        }
    }
}
