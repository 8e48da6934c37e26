using System.Runtime.Remoting;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    #region ICommandButton adaptation implementation
    /// <summary>   
    /// Provides adaptation between ICommandButtonContract and ICommandButton. 
    /// </summary>
    public class ICommandButtonAddInAdapter
    {
        #region Adapters

        /// <summary>
        /// Creates a view compatible with a view of ICommandButton, if necessary.
        /// </summary>
        /// <param name="contract">The ICommandButtonContract either as an actual contract with a zombie or ICommandButtonViewToContractAddInAdapter.</param>
        /// <returns>A view compatible with ICommandButton.</returns>
        internal static ICommandButton ContractToViewAdapter(ICommandButtonContract contract)
        {
            // Only an in-domain object can be cast to the concrete adapter. A remote button is
            // always wrapped.
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract)) {
                // The type match is exact. On a match the original button view is returned, so a
                // round trip yields the same object.
                if (contract.GetType().Equals(typeof(ICommandButtonViewToContractAddInAdapter))) {
                    return ((ICommandButtonViewToContractAddInAdapter)contract).GetSourceView(); 
                }
            }
            return new ICommandButtonContractToViewAddInAdapter(contract); 
        }

        /// <summary>
        /// Creates a contract compatible with an actual contract or zombie with ICommandButtonViewToContractAddInAdapter.
        /// </summary>
        /// <param name="view">The ICommandButton view.</param>
        /// <returns>A contract compatible with the actual contract or a zombie with ICommandButtonViewToContractAddInAdapter.</returns>
        internal static ICommandButtonContract ViewToContractAdapter(ICommandButton view) 
        {
            // A view that adapts a contract goes back as that contract, so conversions do not
            // nest.
            if (view.GetType().Equals(typeof(ICommandButtonContractToViewAddInAdapter))) {
                return ((ICommandButtonContractToViewAddInAdapter)view).GetSourceContract(); 
            }
            return new ICommandButtonViewToContractAddInAdapter(view); 
        }
        #endregion
    }
    #endregion
}
