using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class ICompiledFunctionLibraryAddInAdapter
    {
        /// <summary>
        /// Only an object in this AppDomain of exactly
        /// ICompiledFunctionLibraryViewToContractAddInAdapter type is unwrapped. Remote proxies and
        /// subclasses get a new wrapper.
        /// </summary>
        internal static ICompiledFunctionLibrary ContractToViewAdapter(ICompiledFunctionLibraryContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICompiledFunctionLibraryViewToContractAddInAdapter)))
            {
                // The remoting test runs first, so this cast only ever sees a local object.
                return ((ICompiledFunctionLibraryViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new ICompiledFunctionLibraryContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// Exact type match only. A null view throws NullReferenceException at the GetType check.
        /// </summary>
        internal static ICompiledFunctionLibraryContract ViewToContractAdapter(ICompiledFunctionLibrary view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(ICompiledFunctionLibraryContractToViewAddInAdapter)))
            {
                return ((ICompiledFunctionLibraryContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new ICompiledFunctionLibraryViewToContractAddInAdapter(view);
        }
    }
}
