using System;

using Agilent.Vee;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ICommandAddInAdapter
    {
        /// <summary>
        /// Turns a command contract into a view, using the most specific adapter available. The
        /// first query that answers wins, so a contract that answers more than one is adapted as
        /// the earliest kind tested below.
        /// </summary>
        internal static ICommand ContractToViewAdapter(ICommandContract contract)
        {
			// Return the expander button adapter if the contract object is a expander button contract.
			System.AddIn.Contract.IContract asICommandExpanderButtonContract = contract.QueryContract(typeof(ICommandExpanderButtonContract).AssemblyQualifiedName);
			if (asICommandExpanderButtonContract != null)
			{
				return ICommandExpanderButtonAddInAdapter.ContractToViewAdapter((ICommandExpanderButtonContract)asICommandExpanderButtonContract);
			}

			// Return the button adapter if the contract object is a button contract.
			System.AddIn.Contract.IContract asICommandButtonContract = contract.QueryContract(typeof(ICommandButtonContract).AssemblyQualifiedName);
			if (asICommandButtonContract != null)
			{
				return ICommandButtonAddInAdapter.ContractToViewAdapter((ICommandButtonContract)asICommandButtonContract);
			}

			// Return the popup button adapter if the contract object is a popup button contract.
			System.AddIn.Contract.IContract asICommandPopupButtonContract = contract.QueryContract(typeof(ICommandPopupButtonContract).AssemblyQualifiedName);
			if (asICommandPopupButtonContract != null)
			{
				return ICommandPopupButtonAddInAdapter.ContractToViewAdapter((ICommandPopupButtonContract)asICommandPopupButtonContract);
			}

			// Return the source view if this target adapter is interacting with its original source.
			if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
				contract.GetType().Equals(typeof(ICommandViewToContractAddInAdapter)))
			{
				// Only an object in this app domain whose type is exactly this adapter is
				// unwrapped to its source view. A proxy or a subclass falls through to a new
				// wrapper.
				return ((ICommandViewToContractAddInAdapter)contract).GetSourceView();
			}

			// No specific kind matched, so the contract is wrapped as a plain command.
			return new ICommandContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// The unwrap test runs before the interface tests, so a view that came from a contract
        /// goes back as that same contract. Otherwise it would gain a second wrapper. The type test
        /// is exact, so subclasses of the adapter are not unwrapped.
        /// </summary>
        internal static ICommandContract ViewToContractAdapter(ICommand view)
        {
			// Return the source contract if this target adapter is interacting with its original source.
			if (view.GetType().Equals(typeof(ICommandContractToViewAddInAdapter)))
			{
				return ((ICommandContractToViewAddInAdapter)view).GetSourceContract();
			}

			// Return the expander button adapter if the view object is a expander button.
			ICommandExpanderButton view_asExpanderButton = view as ICommandExpanderButton;
			if (view_asExpanderButton != null)
			{
				return ICommandExpanderButtonAddInAdapter.ViewToContractAdapter(view_asExpanderButton);
			}

			// Return the button adapter if the view object is a button.
			ICommandButton view_asButton = view as ICommandButton;
			if (view_asButton != null)
			{
				return ICommandButtonAddInAdapter.ViewToContractAdapter(view_asButton);
			}

			// Return the popup button adapter if the view object is a popup button.
			ICommandPopupButton view_asPopupButton = view as ICommandPopupButton;
			if (view_asPopupButton != null)
			{
				return ICommandPopupButtonAddInAdapter.ViewToContractAdapter(view_asPopupButton);
			}

			return new ICommandViewToContractAddInAdapter(view);
        }
    }
}
