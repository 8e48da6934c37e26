/*
 * Converts connection collections between contract and IConnections view, handing back the
 * original object when the input is the opposite adapter and wrapping it otherwise.
 */
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IConnectionsAddInAdapter
    {
        internal static IConnections ContractToViewAdapter(IConnectionsContract contract)
        {
            // The unwrap applies only to a local object of exactly the adapter type; a proxy from
            // another app domain gets a new wrapper.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IConnectionsViewToContractAddInAdapter)))
            {
                return ((IConnectionsViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IConnectionsContractToViewAddInAdapter(contract);
        }

        internal static IConnectionsContract ViewToContractAdapter(IConnections view)
        {
            // A null view throws NullReferenceException at GetType.
            if (view.GetType().Equals(typeof(IConnectionsContractToViewAddInAdapter)))
            {
                return ((IConnectionsContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IConnectionsViewToContractAddInAdapter(view);
        }
    }
}
