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

  
  public class SolutionEventArgsAddInAdapter
  { 
    /// <summary>
    /// The app domain test comes first, so a proxy is never cast. Only the exact adapter type is
    /// unwrapped; a null contract is not accepted.
    /// </summary>
    internal static Extensibility.SolutionEventArgs ContractToViewAdapter(Contract.ISolutionEventArgsContract contract)
    {
      // If the contract is a ContractBase then there is only one way to obtain the associated view object.
      // If the pipeline were remoting then we could not assume that the object is part of this process
      // and we would use the old adapter, otherwise it is safe to obtain the view...
      if (!RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof (SolutionEventArgsViewToContractAddInAdapter)))
      {
        return ((SolutionEventArgsViewToContractAddInAdapter)contract).GetSourceView();
      }
      // This is the base contract so simply wrap and return it.
      return new SolutionEventArgsContractToViewAddInAdapter(contract);
    }
    
    
    /// <summary>
    /// Handing back the inner contract avoids wrapping a wrapper on a round trip. view must not be
    /// null, as GetType is called on it.
    /// </summary>
    internal static Contract.ISolutionEventArgsContract ViewToContractAdapter(Extensibility.SolutionEventArgs view)
    {
      // If the view itself is an adapter then return the contained contract.
      if (view.GetType().Equals(typeof (SolutionEventArgsContractToViewAddInAdapter)))
      {
        return ((SolutionEventArgsContractToViewAddInAdapter)view).GetSourceContract();
      }
      return new SolutionEventArgsViewToContractAddInAdapter(view);
    }
  }
}
