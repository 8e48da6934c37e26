using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    [AddInAdapter]
    public class IMainUserObjectAddInAdapter
    {
        /// <summary>
        /// Only a local instance of exactly our view-to-contract adapter is unwrapped. The
        /// AppDomain test runs first so that a proxy from another domain gets wrapped instead of
        /// cast.
        /// </summary>
        internal static IMainUserObject ContractToViewAdapter(IMainUserObjectContract contract)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                contract.GetType().Equals(typeof(IMainUserObjectViewToContractAddInAdapter)))
            {
                return ((IMainUserObjectViewToContractAddInAdapter)contract).GetSourceView();
            }

            // If we reach here, it must be from a complete different Add-in.
            return new IMainUserObjectContractToViewAddInAdapter(contract);
        }

        /// <summary>
        /// A null view throws NullReferenceException at GetType. A view that wraps contract C hands
        /// back C itself rather than a second wrapper.
        /// </summary>
        internal static IMainUserObjectContract ViewToContractAdapter(IMainUserObject view)
        {
            // Check if it's coming from our AddInAdapter or not!
            if (view.GetType().Equals(typeof(IMainUserObjectContractToViewAddInAdapter)))
            {
                return ((IMainUserObjectContractToViewAddInAdapter)view).GetSourceContract();
            }
            // If we reach here, it must be from the host application.
            return new IMainUserObjectViewToContractAddInAdapter(view);
        }
    }
}
