using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Creates either a ICommandBarContractToViewAddInAdapter or ICommandBarViewToContractAddInAdapter with the necessary adapters, if necessary.
    /// </summary>
    public class ICommandBarAddInAdapter
    {
        /// <summary>
        /// Creates a view compatible with a view of ICommandBarContractToViewAddInAdapter, if necessary.
        /// </summary>
        /// <param name="contract">The ICommandBarContract either as an actual contract with a zombie or ICommandBarViewToContractAddInAdapter.</param>
        /// <returns>A view compatible with ICommandBarContractToViewAddInAdapter.</returns>
        internal static ICommandBar ContractToViewAdapter(ICommandBarContract contract)
        {
            // Only an object living in this app domain can be cast to the concrete adapter and
            // unwrapped. A remote object is always wrapped anew.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)) {
                // The type match is exact, so a subclass of the adapter is wrapped, not unwrapped.
                // Unwrapping returns the original view, so a round trip does not stack adapters.
                if (contract.GetType().Equals(typeof(ICommandBarViewToContractAddInAdapter))) {
                    return ((ICommandBarViewToContractAddInAdapter)contract).GetSourceView(); 
                }
            }
            return new ICommandBarContractToViewAddInAdapter(contract); 
        }

        /// <summary>
        /// Creates a contract compatible with an actual contract or zombie with ICommandBarViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandBar view.</param>
        /// <returns>A contract compatible with the actual contract or a zombie with ICommandBarViewToContractAddInAdapter.</returns>
        internal static ICommandBarContract ViewToContractAdapter(ICommandBar view) 
        {
            // A view that is itself a contract adapter goes back as its own source contract, not
            // as a wrapper around a wrapper.
            if (view.GetType().Equals(typeof(ICommandBarContractToViewAddInAdapter))) {
                return ((ICommandBarContractToViewAddInAdapter)view).GetSourceContract(); 
            }
            return new ICommandBarViewToContractAddInAdapter(view); 
        }
    }
}
