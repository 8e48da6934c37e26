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
  /// Presents host solution event args to add-ins as a SolutionEventArgs.
  /// </summary>
  public class SolutionEventArgsContractToViewAddInAdapter : Extensibility.SolutionEventArgs
  {
    private Contract.ISolutionEventArgsContract m_contract;
    private ContractHandle m_handle;

  
    public SolutionEventArgsContractToViewAddInAdapter(Contract.ISolutionEventArgsContract contract)
    {
      m_contract = contract;
      
      // Keeps a lifetime token on the contract for as long as this adapter lives.
      m_handle = new ContractHandle(m_contract);
    }

    public override Extensibility.ISolution  Solution
    { 
      get
      {
        // Solution is converted each time it is read.
        return ISolutionAddInAdapter.ContractToViewAdapter(m_contract.Solution);
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.ISolutionEventArgsContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
