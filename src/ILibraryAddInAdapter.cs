using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class ILibraryAddInAdapter
    {
        /// <summary>
        /// Tries the derived library contracts first, in the order remote, compiled, user. This
        /// differs from the function adapter's order, so keep the two in step deliberately if
        /// either changes.
        /// </summary>
        internal static ILibrary ContractToViewAdapter(ILibraryContract contract)
        {
            // add cases for any derived contracts as they are convertible
            var remote = contract.QueryContract("Agilent.Vee.Contract.IRemoteFunctionLibraryContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (remote != null)
            {
                return IRemoteFunctionLibraryAddInAdapter.ContractToViewAdapter((IRemoteFunctionLibraryContract)remote);

            }
            var compiled = contract.QueryContract("Agilent.Vee.Contract.ICompiledFunctionLibraryContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (compiled != null)
            {
                return ICompiledFunctionLibraryAddInAdapter.ContractToViewAdapter((ICompiledFunctionLibraryContract)compiled);

            }
            var user = contract.QueryContract("Agilent.Vee.Contract.IUserFunctionLibraryContract, Agilent.Vee.Contract, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
            if (user != null)
            {
                return IUserFunctionLibraryAddInAdapter.ContractToViewAdapter((IUserFunctionLibraryContract)user);

            }

            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ILibraryViewToContractAddInAdapter)))
            {
                // Only an in-domain instance of this add-in's own adapter is unwrapped; a proxy
                // from another domain falls through to a new adapter.
                return ((ILibraryViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new ILibraryContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// Unwraps this side's own contract-to-view adapter by exact type before checking the
        /// derived library views.
        /// </summary>
        internal static ILibraryContract ViewToContractAdapter(ILibrary view)
        {
            // add cases for any derived views as they are convertible
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(ILibraryContractToViewAddInAdapter)))
            {
                return ((ILibraryContractToViewAddInAdapter)view).GetSourceContract();
            }

            // A view implementing several derived interfaces is matched remote first, then
            // compiled, then user.
            var remote = view as IRemoteFunctionLibrary;
            if (remote != null)
            {
                return IRemoteFunctionLibraryAddInAdapter.ViewToContractAdapter(remote);
            }
            var compiled = view as ICompiledFunctionLibrary;
            if (compiled != null)
            {
                return ICompiledFunctionLibraryAddInAdapter.ViewToContractAdapter(compiled);
            }
            var user = view as IUserFunctionLibrary;
            if (user != null)
            {
                return IUserFunctionLibraryAddInAdapter.ViewToContractAdapter(user);
            }
            // If we reach here, it must be from the host application.
            return new ILibraryViewToContractAddInAdapter(view);
        }
    }
}
