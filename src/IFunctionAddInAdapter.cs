using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class IFunctionAddInAdapter
    {
        /// <summary>
        /// Tries the derived function contracts first, in the order remote, user, compiled, so the
        /// caller gets the most specific view. QueryContract returns null when the contract does
        /// not support the named type.
        /// </summary>
        internal static IFunction ContractToViewAdapter(IFunctionContract contract)
        {
            // add cases for any derived contracts as they are convertible
            var remote = contract.QueryContract("Agilent.Vee.Contract.IRemoteFunctionContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (remote != null)
            {
                return IRemoteFunctionAddInAdapter.ContractToViewAdapter((IRemoteFunctionContract)remote);

            }
            var user = contract.QueryContract("Agilent.Vee.Contract.IUserFunctionContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (user != null)
            {
                return IUserFunctionAddInAdapter.ContractToViewAdapter((IUserFunctionContract)user);

            }
            var compiled = contract.QueryContract("Agilent.Vee.Contract.ICompiledFunctionContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (compiled != null)
            {
                return ICompiledFunctionAddInAdapter.ContractToViewAdapter((ICompiledFunctionContract)compiled);

            }

            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IFunctionViewToContractAddInAdapter)))
            {
                // A contract that is this add-in's own in-domain adapter is unwrapped back to its
                // original view, so no adapter ends up wrapped in another. The app-domain check
                // comes first, so a remoting proxy never reaches the cast.
                return ((IFunctionViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new IFunctionContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// Does the reverse conversion. An exact-type match unwraps this side's own
        /// contract-to-view adapter; subclasses of it are not unwrapped.
        /// </summary>
        internal static IFunctionContract ViewToContractAdapter(IFunction view)
        {
            // add cases for any derived views as they are convertible
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(IFunctionContractToViewAddInAdapter)))
            {
                return ((IFunctionContractToViewAddInAdapter)view).GetSourceContract();
            }

            // If a view implements several derived interfaces, the first match wins: remote, then
            // user, then compiled.
            var remote = view as IRemoteFunction;
            if (remote != null)
            {
                return IRemoteFunctionAddInAdapter.ViewToContractAdapter(remote);
            }
            var user = view as IUserFunction;
            if (user != null)
            {
                return IUserFunctionAddInAdapter.ViewToContractAdapter(user);
            }
            var compiled = view as ICompiledFunction;
            if (compiled != null)
            {
                return ICompiledFunctionAddInAdapter.ViewToContractAdapter(compiled);
            }
            // If we reach here, it must be from the host application.
            return new IFunctionViewToContractAddInAdapter(view);
        }
    }
}
