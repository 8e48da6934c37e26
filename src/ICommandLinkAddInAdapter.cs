/*
 * Converts command links between contract and view form, choosing the most specific adapter the
 * object supports. Contract to view asks the contract, through QueryContract, for the popup,
 * expander and plain button contracts in that order, and delegates to the first one found. View to
 * contract tests the view with as-casts in the same order. When no specific form applies, an
 * adapter created on this side is unwrapped to the object it wraps, and anything else gets a new
 * generic link adapter.
 */
namespace Agilent.Vee.AddInSideAdapter
{
    using System.Runtime.Remoting;

    using Agilent.Vee.Extensibility;
    using Agilent.Vee.Contract;

    public class ICommandLinkAddInAdapter
    {
        // ICommandLink
        internal static ICommandLink ContractToViewAdapter(ICommandLinkContract contract) 
        {
            // Determine if contract implements more derived interfaces.  If so, call adapter on
            // that interface instead...

            // ICommandLinkPopupButton
            {
                // QueryContract takes the assembly-qualified name of the wanted contract type and
                // returns null when the contract does not support it. A null moves on to the next,
                // less specific check.
                System.AddIn.Contract.IContract queryContract = contract.QueryContract(typeof(ICommandLinkPopupButtonContract).AssemblyQualifiedName);
                if (queryContract != null)
                {
                    return ICommandLinkPopupButtonAddInAdapter.ContractToViewAdapter((ICommandLinkPopupButtonContract)queryContract);
                }
            }

            // ICommandLinkExpanderButton
            {
                System.AddIn.Contract.IContract queryContract = contract.QueryContract(typeof(ICommandLinkExpanderButtonContract).AssemblyQualifiedName);
                if (queryContract != null)
                {
                    return ICommandLinkExpanderButtonAddInAdapter.ContractToViewAdapter((ICommandLinkExpanderButtonContract)queryContract);
                }
            }

            // ICommandLinkButton
            {
                System.AddIn.Contract.IContract queryContract = contract.QueryContract(typeof(ICommandLinkButtonContract).AssemblyQualifiedName);
                if (queryContract != null)
                {
                    return ICommandLinkButtonAddInAdapter.ContractToViewAdapter((ICommandLinkButtonContract)queryContract);
                }
            }

            // Only a local object is tested by its concrete type. A contract that is this side's
            // own view adapter is unwrapped to its view rather than wrapped again. The type
            // comparison matches the exact class only, not subclasses.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICommandLinkViewToContractAddInAdapter)))
            {
                return ((ICommandLinkViewToContractAddInAdapter)contract).GetSourceView(); 
            }

            return new ICommandLinkContractToViewAddInAdapter(contract); 
        }

        internal static ICommandLinkContract ViewToContractAdapter(ICommandLink view)
        {
            // Here unwrapping happens before the derived-interface checks: an exact ContractToView
            // adapter returns its original contract.
            if (view.GetType().Equals(typeof(ICommandLinkContractToViewAddInAdapter)))
            {
                return ((ICommandLinkContractToViewAddInAdapter)view).GetSourceContract();
            }

            // When a view implements several of these interfaces, the first match wins. For
            // example, a view that is both a popup button and a plain button is converted as a
            // popup button.
            ICommandLinkPopupButton popupButton = view as ICommandLinkPopupButton;
            if (popupButton != null)
            {
                return ICommandLinkPopupButtonAddInAdapter.ViewToContractAdapter(popupButton);
            }

            ICommandLinkExpanderButton expanderButton = view as ICommandLinkExpanderButton;
            if (expanderButton != null)
            {
                return ICommandLinkExpanderButtonAddInAdapter.ViewToContractAdapter(expanderButton);
            }

            ICommandLinkButton button = view as ICommandLinkButton;
            if (button != null)
            {
                return ICommandLinkButtonAddInAdapter.ViewToContractAdapter(button);
            }

            return new ICommandLinkViewToContractAddInAdapter(view);
        }
    }
}
