/*
 * Converts connections between contract and IConnection view in both directions, returning the
 * wrapped object when the input is already the opposite adapter so round trips do not stack
 * wrappers.
 */
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionAddInAdapter
    {
        internal static IConnection ContractToViewAdapter(IConnectionContract contract)
        {
            // Only a local object can be the concrete adapter, so proxies from another app domain
            // always get a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IConnectionViewToContractAddInAdapter)))
            {
                return ((IConnectionViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IConnectionContractToViewAddInAdapter(contract);
        }

        internal static IConnectionContract ViewToContractAdapter(IConnection view)
        {
            // The exact type comparison unwraps only the adapter class itself, and a null view
            // throws NullReferenceException here.
            if (view.GetType().Equals(typeof(IConnectionContractToViewAddInAdapter)))
            {
                return ((IConnectionContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IConnectionViewToContractAddInAdapter(view);
        }
    }
}
