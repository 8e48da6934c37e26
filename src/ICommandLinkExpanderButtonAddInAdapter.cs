/*
 * Converts expander-button links between contract and view without stacking adapters. An object
 * that is already the opposite adapter is unwrapped to its source; anything else gets a new
 * adapter. A view that went out as a contract and came back is therefore returned as the original
 * view.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.Runtime.Remoting;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkExpanderButtonAddInAdapter
    {
        internal static ICommandLinkExpanderButton ContractToViewAdapter(ICommandLinkExpanderButtonContract contract)
        {
            // Unwraps only when the contract lives in this AppDomain and its type is exactly the
            // view-to-contract adapter; proxies and subclasses get a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICommandLinkExpanderButtonViewToContractAddInAdapter)))
            {
                return ((ICommandLinkExpanderButtonViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new ICommandLinkExpanderButtonContractToViewAddInAdapter(contract); 
        }

        internal static ICommandLinkExpanderButtonContract ViewToContractAdapter(ICommandLinkExpanderButton view)
        {
            if (view.GetType().Equals(typeof(ICommandLinkExpanderButtonContractToViewAddInAdapter)))
            {
                return ((ICommandLinkExpanderButtonContractToViewAddInAdapter)view).GetSourceContract();
            }

            return new ICommandLinkExpanderButtonViewToContractAddInAdapter(view); 
        }
    }
}
