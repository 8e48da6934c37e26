using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Creates either a ICommandBarCollectionContractToViewAddInAdapter or ICommandBarCollectionViewToContractAddInAdapter with the necessary adapters,
    /// if necessary. 
    /// </summary>
    public class ICommandBarCollectionAddInAdapter
    {
        /// <summary>
        /// Creates a view compatible with a view of ICommandBarCollectionContractToViewAddInAdapter, if necessary.
        /// </summary>
        /// <param name="contract">The ICommandBarCollectionContract either as an actual contract with a zombie or ICommandBarCollectionViewToContractAddInAdapter.</param>
        /// <returns>A view compatible with ICommandBarCollectionContractToViewAddInAdapter.</returns>
        internal static ICommandBarCollection ContractToViewAdapter(ICommandBarCollectionContract contract) 
        {
            // Unwrapping is tried only for an object in this app domain. A remote collection
            // always gets a new view adapter.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)) {
                // The type comparison is exact. On a match the original collection view is
                // returned, so a round trip through the boundary gives back the same object.
                if (contract.GetType().Equals(typeof(ICommandBarCollectionViewToContractAddInAdapter))) {
                    return ((ICommandBarCollectionViewToContractAddInAdapter)contract).GetSourceView(); 
                }
            }
            return new ICommandBarCollectionContractToViewAddInAdapter(contract); 
        }

        /// <summary>
        /// Creates a contract compatible with an actual contract or zombie with ICommandBarCollectionViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandBarCollection view.</param>
        /// <returns>A contract compatible with the actual contract or a zombie with ICommandBarCollectionViewToContractAddInAdapter.</returns>
        internal static ICommandBarCollectionContract ViewToContractAdapter(ICommandBarCollection view) 
        {
            // A view that merely adapts a contract is returned as that contract. This keeps
            // repeated conversions from nesting adapters.
            if (view.GetType().Equals(typeof(ICommandBarCollectionContractToViewAddInAdapter))) {
                return ((ICommandBarCollectionContractToViewAddInAdapter)view).GetSourceContract(); 
            }
            return new ICommandBarCollectionViewToContractAddInAdapter(view); 
        }
    }
}
