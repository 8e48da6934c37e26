/*
 * Converts popup-button links between contract and view without stacking adapters. An object that
 * is already the opposite adapter is unwrapped to its source; anything else gets a new adapter.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.Runtime.Remoting;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkPopupButtonAddInAdapter
    {
        internal static ICommandLinkPopupButton ContractToViewAdapter(ICommandLinkPopupButtonContract contract)
        {
            // Unwraps only when the contract lives in this AppDomain and its type is exactly the
            // view-to-contract adapter; proxies and subclasses get a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICommandLinkPopupButtonViewToContractAddInAdapter)))
            {
                return ((ICommandLinkPopupButtonViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new ICommandLinkPopupButtonContractToViewAddInAdapter(contract); 
        }

        internal static ICommandLinkPopupButtonContract ViewToContractAdapter(ICommandLinkPopupButton view)
        {
            if (view.GetType().Equals(typeof(ICommandLinkPopupButtonContractToViewAddInAdapter)))
            {
                return ((ICommandLinkPopupButtonContractToViewAddInAdapter)view).GetSourceContract();
            }

            return new ICommandLinkPopupButtonViewToContractAddInAdapter(view); 
        }
    }
}
