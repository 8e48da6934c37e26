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
  /// Presents host variable event args to add-ins as a VariableEventArgs.
  /// </summary>
  public class VariableEventArgsContractToViewAddInAdapter : Extensibility.VariableEventArgs
  {
    private Contract.IVariableEventArgsContract m_contract;
    private ContractHandle m_handle;

  
    public VariableEventArgsContractToViewAddInAdapter(Contract.IVariableEventArgsContract contract)
    {
      m_contract = contract;
      
      // Keeps a lifetime token on the contract for as long as this adapter lives.
      m_handle = new ContractHandle(m_contract);
    }

    public override Extensibility.IVariable  Variable
    { 
      get
      {
        // Variable is converted each time it is read.
        return IVariableAddInAdapter.ContractToViewAdapter(m_contract.Variable);
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.IVariableEventArgsContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
