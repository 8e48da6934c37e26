using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class ICompiledFunctionAddInAdapter
    {
        /// <summary>
        /// Only an object in this AppDomain of exactly ICompiledFunctionViewToContractAddInAdapter
        /// type is unwrapped. Remote proxies and subclasses get a new wrapper.
        /// </summary>
        internal static ICompiledFunction ContractToViewAdapter(ICompiledFunctionContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ICompiledFunctionViewToContractAddInAdapter)))
            {
                // The remoting test runs first, so this cast only ever sees a local object.
                return ((ICompiledFunctionViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new ICompiledFunctionContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// Exact type match only. A null view throws NullReferenceException at the GetType check.
        /// </summary>
        internal static ICompiledFunctionContract ViewToContractAdapter(ICompiledFunction view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(ICompiledFunctionContractToViewAddInAdapter)))
            {
                return ((ICompiledFunctionContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new ICompiledFunctionViewToContractAddInAdapter(view);
        }
    }
}
