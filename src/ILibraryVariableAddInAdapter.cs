using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class ILibraryVariableAddInAdapter
    {
        /// <summary>
        /// Only a local instance of exactly our view-to-contract adapter is unwrapped to its source
        /// view. The AppDomain test comes first so that a proxy from another domain is wrapped, not
        /// cast.
        /// </summary>
        internal static ILibraryVariable ContractToViewAdapter(ILibraryVariableContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(ILibraryVariableViewToContractAddInAdapter)))
            {
                return ((ILibraryVariableViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new ILibraryVariableContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A null view throws NullReferenceException at GetType. A view that wraps contract C
        /// returns C itself, so round trips keep identity.
        /// </summary>
        internal static ILibraryVariableContract ViewToContractAdapter(ILibraryVariable view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(ILibraryVariableContractToViewAddInAdapter)))
            {
                return ((ILibraryVariableContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new ILibraryVariableViewToContractAddInAdapter(view);
        }
    }
}
