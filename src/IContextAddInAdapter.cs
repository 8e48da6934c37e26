/*
 * Converts context objects between contract and view form in both directions, sending user
 * functions and user objects to their own adapters and unwrapping this assembly's adapters so that
 * a round trip returns the original object.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IContextAddInAdapter
    {
        internal static IContext ContractToViewAdapter(IContextContract contract)
        {
            // User functions are queried before user objects, so a contract that supports either
            // one surfaces through that specialized adapter instead of a plain context wrapper.
            System.AddIn.Contract.IContract queryContract = contract.QueryContract("Agilent.Vee.Contract.IUserFunctionContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

            if (queryContract != null)
            {
                return IUserFunctionAddInAdapter.ContractToViewAdapter((IUserFunctionContract)queryContract);
            }

            queryContract = contract.QueryContract("Agilent.Vee.Contract.IUserObjectContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

            if (queryContract != null)
            {
                return IUserObjectAddInAdapter.ContractToViewAdapter((IUserObjectContract)queryContract);
            }

            bool isLocal = !System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract);

            // Only a local object of exactly this adapter type is unwrapped; a remote proxy or a
            // subclass gets a new wrapper.
            if (isLocal && contract.GetType().Equals(typeof(IContextViewToContractAddInAdapter)))
            {
                return ((IContextViewToContractAddInAdapter)contract).GetSourceView();
            }

            return new IContextContractToViewAddInAdapter(contract);
        }

        internal static IContextContract ViewToContractAdapter(IContext view)
        {
            // Unwrapping is tried before the user-function and user-object casts, so a wrapped
            // contract goes back unchanged.
            if (view.GetType().Equals(typeof(IContextContractToViewAddInAdapter)))
            {
                return ((IContextContractToViewAddInAdapter)view).GetSourceContract();
            }

            var userFunction = view as IUserFunction;

            if (userFunction != null)
            {
                return IUserFunctionAddInAdapter.ViewToContractAdapter(userFunction);
            }

            var userObject = view as IUserObject;

            if (userObject != null)
            {
                return IUserObjectAddInAdapter.ViewToContractAdapter(userObject);
            }

            return new IContextViewToContractAddInAdapter(view);
        }
    }
}
