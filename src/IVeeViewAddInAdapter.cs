using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Permissions;

namespace Agilent.Vee.AddInSideAdapter
{
  using Extensibility = Agilent.Vee.Extensibility;
  using Contract = Agilent.Vee.Contract;

  
  /// <summary>
  /// Converts view contracts in both directions. It prefers IVeeObjectView over IContextWindow and
  /// falls back to the generic wrappers.
  /// </summary>
  public class IVeeViewAddInAdapter
  { 
    internal static Extensibility.IVeeView ContractToViewAdapter(Contract.IVeeViewContract contract)
    {
      // This code is part of the explicit add-in tool contract querying strategy.  Using this strategy
      // we can determine contracts inherited contracts and expose them in the view.
      IContract icontract = contract.QueryContract (typeof (Contract.IVeeObjectViewContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IVeeObjectViewAddInAdapter.ContractToViewAdapter((Contract.IVeeObjectViewContract)icontract);
      }
      // Reached only when the contract does not answer IVeeObjectViewContract. The first
      // successful query decides the adapter.
      icontract = contract.QueryContract (typeof (Contract.IContextWindowContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IContextWindowAddInAdapter.ContractToViewAdapter((Contract.IContextWindowContract)icontract);
      }
      // If the contract is a ContractBase then there is only one way to obtain the associated view object.
      // If the pipeline were remoting then we could not assume that the object is part of this process
      // and we would use the old adapter, otherwise it is safe to obtain the view...
      if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof (IVeeViewViewToContractAddInAdapter)))
      {
        return ((IVeeViewViewToContractAddInAdapter)contract).GetSourceView();
      }
      // This is the base contract so simply wrap and return it.
      return new IVeeViewContractToViewAddInAdapter(contract);
    }
    
    
    /// <summary>
    /// A null view throws at GetType. Because the type comparison is exact, only the adapter class
    /// itself is unwrapped to its contract.
    /// </summary>
    internal static Contract.IVeeViewContract ViewToContractAdapter(Extensibility.IVeeView view)
    {
      // If the view itself is an adapter then return the contained contract.
      if (view.GetType().Equals(typeof (IVeeViewContractToViewAddInAdapter)))
      {
        return ((IVeeViewContractToViewAddInAdapter)view).GetSourceContract();
      }
      // Checked in the same order as the contract queries, so both directions pick the same
      // specific adapter.
      Extensibility.IVeeObjectView iVeeObjectView = view as Extensibility.IVeeObjectView;
      if (iVeeObjectView != null)
      {
        return IVeeObjectViewAddInAdapter.ViewToContractAdapter(iVeeObjectView);
      }
      Extensibility.IContextWindow iContextWindow = view as Extensibility.IContextWindow;
      if (iContextWindow != null)
      {
        return IContextWindowAddInAdapter.ViewToContractAdapter(iContextWindow);
      }
      return new IVeeViewViewToContractAddInAdapter(view);
    }
  }
}
