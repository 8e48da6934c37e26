/*
 * Converts output windows between contract and IOutputWindow view, handing back the original
 * object when the input is already the opposite adapter and wrapping it otherwise.
 */
using Agilent.Vee.Extensibility;
using System.Runtime.Remoting;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IOutputWindowAddInAdapter
    {
        internal static IOutputWindow ContractToViewAdapter(IOutputWindowContract contract)
        {
            // The unwrap needs a local object of exactly the adapter type; a proxy from another
            // app domain is always wrapped anew.
            if (!RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IOutputWindowViewToContractAddInAdapter)))
            {
                return ((IOutputWindowViewToContractAddInAdapter)contract).GetSourceView();
            }
            return new IOutputWindowContractToViewAddInAdapter(contract);
        }

        internal static IOutputWindowContract ViewToContractAdapter(IOutputWindow view)
        {
            // A null view throws NullReferenceException at GetType.
            if (view.GetType().Equals(typeof(IOutputWindowContractToViewAddInAdapter)))
            {
                return ((IOutputWindowContractToViewAddInAdapter)view).GetSourceContract();
            }
            return new IOutputWindowViewToContractAddInAdapter(view);
        }
    }
}
