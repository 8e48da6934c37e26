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
  /// Converts VEE object contracts to views and back, choosing the most specific adapter available.
  /// </summary>
  public class IVeeObjectAddInAdapter
  { 
    internal static Extensibility.IVeeObject ContractToViewAdapter(Contract.IVeeObjectContract contract)
    {
      // This code is part of the explicit add-in tool contract querying strategy.  Using this strategy
      // we can determine contracts inherited contracts and expose them in the view.
      IContract icontract = contract.QueryContract (typeof (Contract.IMainUserObjectContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IMainUserObjectAddInAdapter.ContractToViewAdapter((Contract.IMainUserObjectContract)icontract);
      }
      // Order matters here. The first interface the contract answers decides the adapter, so
      // IMainUserObject is tried before IUserFunction, IUserObject and IContext.
      icontract = contract.QueryContract (typeof (Contract.IUserFunctionContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IUserFunctionAddInAdapter.ContractToViewAdapter((Contract.IUserFunctionContract)icontract);
      }
      icontract = contract.QueryContract (typeof (Contract.IUserObjectContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IUserObjectAddInAdapter.ContractToViewAdapter((Contract.IUserObjectContract)icontract);
      }
      icontract = contract.QueryContract (typeof (Contract.IContextContract).AssemblyQualifiedName);
      if (icontract != null)
      {
        return IContextAddInAdapter.ContractToViewAdapter((Contract.IContextContract)icontract);
      }
      // If the contract is a ContractBase then there is only one way to obtain the associated view object.
      // If the pipeline were remoting then we could not assume that the object is part of this process
      // and we would use the old adapter, otherwise it is safe to obtain the view...
      if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof (IVeeObjectViewToContractAddInAdapter)))
      {
        return ((IVeeObjectViewToContractAddInAdapter)contract).GetSourceView();
      }
      // This is the base contract so simply wrap and return it.
      return new IVeeObjectContractToViewAddInAdapter(contract);
    }
    
    
    /// <summary>
    /// A null view throws at GetType. Because the type comparison is exact, a subclass of the
    /// contract-to-view adapter is not unwrapped.
    /// </summary>
    internal static Contract.IVeeObjectContract ViewToContractAdapter(Extensibility.IVeeObject view)
    {
      // If the view itself is an adapter then return the contained contract.
      if (view.GetType().Equals(typeof (IVeeObjectContractToViewAddInAdapter)))
      {
        return ((IVeeObjectContractToViewAddInAdapter)view).GetSourceContract();
      }
      // The casts run in the same order as the contract queries above. This keeps both directions
      // consistent for a view that implements several of these interfaces.
      Extensibility.IMainUserObject iMainUserObject = view as Extensibility.IMainUserObject;
      if (iMainUserObject != null)
      {
        return IMainUserObjectAddInAdapter.ViewToContractAdapter(iMainUserObject);
      }
      Extensibility.IUserFunction iUserFunction = view as Extensibility.IUserFunction;
      if (iUserFunction != null)
      {
        return IUserFunctionAddInAdapter.ViewToContractAdapter(iUserFunction);
      }
      Extensibility.IUserObject iUserObject = view as Extensibility.IUserObject;
      if (iUserObject != null)
      {
        return IUserObjectAddInAdapter.ViewToContractAdapter(iUserObject);
      }
      Extensibility.IContext iContext = view as Extensibility.IContext;
      if (iContext != null)
      {
        return IContextAddInAdapter.ViewToContractAdapter(iContext);
      }
      return new IVeeObjectViewToContractAddInAdapter(view);
    }
  }
}
