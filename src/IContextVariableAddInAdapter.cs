using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// The pipeline discovers add-in side adapters by this attribute.
    /// </summary>
    [AddInAdapter]
    public class IContextVariableAddInAdapter
    {
        /// <summary>
        /// A contract this assembly created for a local view is unwrapped back to that same view,
        /// so a view passed out and back keeps its identity.
        /// </summary>
        internal static IContextVariable ContractToViewAdapter(IContextVariableContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IContextVariableViewToContractAddInAdapter)))
            {
                return ((IContextVariableViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new IContextVariableContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// An exact type check is used, so a subclass of the contract-to-view adapter gets wrapped
        /// again. A null view throws.
        /// </summary>
        internal static IContextVariableContract ViewToContractAdapter(IContextVariable view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(IContextVariableContractToViewAddInAdapter)))
            {
                return ((IContextVariableContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new IContextVariableViewToContractAddInAdapter(view);
        }
    }
}
