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

  
  public class LibraryEventArgsAddInAdapter
  { 
    /// <summary>
    /// GetType().Equals matches the exact type only, so a subclass of the adapter is wrapped rather
    /// than unwrapped. The contract must not be null.
    /// </summary>
    internal static Extensibility.LibraryEventArgs ContractToViewAdapter(Contract.ILibraryEventArgsContract contract)
    {
      // If the contract is a ContractBase then there is only one way to obtain the associated view object.
      // If the pipeline were remoting then we could not assume that the object is part of this process
      // and we would use the old adapter, otherwise it is safe to obtain the view...
      if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof (LibraryEventArgsViewToContractAddInAdapter)))
      {
        return ((LibraryEventArgsViewToContractAddInAdapter)contract).GetSourceView();
      }
      // This is the base contract so simply wrap and return it.
      return new LibraryEventArgsContractToViewAddInAdapter(contract);
    }
    
    
    /// <summary>
    /// Returning the inner contract stops adapters from nesting when args pass through twice. A
    /// null view throws, since GetType is called on it.
    /// </summary>
    internal static Contract.ILibraryEventArgsContract ViewToContractAdapter(Extensibility.LibraryEventArgs view)
    {
      // If the view itself is an adapter then return the contained contract.
      if (view.GetType().Equals(typeof (LibraryEventArgsContractToViewAddInAdapter)))
      {
        return ((LibraryEventArgsContractToViewAddInAdapter)view).GetSourceContract();
      }
      return new LibraryEventArgsViewToContractAddInAdapter(view);
    }
  }
}
