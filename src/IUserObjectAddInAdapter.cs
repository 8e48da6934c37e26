/*
 * Picks the adapter to use when a user object crosses the add-in boundary in either direction,
 * preferring the main-user-object adapters when the object supports that richer type and
 * unwrapping an existing adapter instead of stacking a second one on top.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IUserObjectAddInAdapter
    {
        internal static IUserObject ContractToViewAdapter(IUserObjectContract contract)
        {
            // Asks the contract, by type name, whether it also offers the main user object
            // contract; a non-null answer takes precedence over every other case.
            System.AddIn.Contract.IContract queryContract = contract.QueryContract("Agilent.Vee.Contract.IMainUserObjectContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

            if (queryContract != null)
            {
                return IMainUserObjectAddInAdapter.ContractToViewAdapter((IMainUserObjectContract)queryContract);
            }

            // Unwrapping applies only to an object in this app domain whose type matches exactly,
            // so subclasses are wrapped instead.
            bool isLocal = !System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract);

            if (isLocal && contract.GetType().Equals(typeof(IUserObjectViewToContractAddInAdapter)))
            {
                return ((IUserObjectViewToContractAddInAdapter)contract).GetSourceView();
            }

			return new IUserObjectContractToViewAddInAdapter(contract);
        }

        internal static IUserObjectContract ViewToContractAdapter(IUserObject view)
        {
            // Unwrapping is checked before the main-user-object test, so an existing wrapper goes
            // back to its own contract.
            if (view.GetType().Equals(typeof(IUserObjectContractToViewAddInAdapter)))
            {
                return ((IUserObjectContractToViewAddInAdapter)view).GetSourceContract();
            }

            var mainUserObject = view as IMainUserObject;

            if (mainUserObject != null)
            {
                return IMainUserObjectAddInAdapter.ViewToContractAdapter(mainUserObject);
            }

            return new IUserObjectViewToContractAddInAdapter(view);
        }
    }
}
