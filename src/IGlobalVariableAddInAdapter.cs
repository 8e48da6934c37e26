using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class IGlobalVariableAddInAdapter
    {
        /// <summary>
        /// Only a local instance of exactly our view-to-contract adapter is unwrapped. The
        /// AppDomain test runs first so that a proxy from another domain is wrapped, not cast.
        /// </summary>
        internal static IGlobalVariable ContractToViewAdapter(IGlobalVariableContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IGlobalVariableViewToContractAddInAdapter)))
            {
                return ((IGlobalVariableViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new IGlobalVariableContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A null view throws NullReferenceException at GetType. Round trip: a view that wraps
        /// contract C returns C itself, not a new wrapper.
        /// </summary>
        internal static IGlobalVariableContract ViewToContractAdapter(IGlobalVariable view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(IGlobalVariableContractToViewAddInAdapter)))
            {
                return ((IGlobalVariableContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new IGlobalVariableViewToContractAddInAdapter(view);
        }
    }
}
