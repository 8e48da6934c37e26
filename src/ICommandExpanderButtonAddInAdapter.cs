/*
 * Picks how an expander button command is converted across the add-in pipeline. When the object
 * already is an adapter it is unwrapped; otherwise it is wrapped, following the same rule as for
 * command collections.
 */
using System;
using System.AddIn.Pipeline;
using System.Runtime.Remoting;
using Agilent.Vee.Extensibility;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ICommandExpanderButtonAddInAdapter
    {
        /// <summary>
        /// Only a local object of exactly the view-to-contract adapter type is unwrapped; remote
        /// proxies and other types get a new wrapper.
        /// </summary>
        internal static ICommandExpanderButton ContractToViewAdapter(ICommandExpanderButtonContract contract)
        {
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(ICommandExpanderButtonViewToContractAddInAdapter)))
            {
                return ((ICommandExpanderButtonViewToContractAddInAdapter)contract).GetSourceView();
            }
            else
            {
                return new ICommandExpanderButtonContractToViewAddInAdapter(contract);
            }
        }

        /// <summary>
        /// Unwraps a contract-to-view adapter matched by exact type; there is no AppDomain test on
        /// this path.
        /// </summary>
        internal static ICommandExpanderButtonContract ViewToContractAdapter(ICommandExpanderButton view)
        {
            if (view.GetType().Equals(typeof(ICommandExpanderButtonContractToViewAddInAdapter)))
            {
                return ((ICommandExpanderButtonContractToViewAddInAdapter)view).GetSourceContract();
            }
            else
            {
                return new ICommandExpanderButtonViewToContractAddInAdapter(view);
            }
        }
    }
}
