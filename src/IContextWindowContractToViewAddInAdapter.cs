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
  /// Add-in view over a context window contract. Its members read through on every access.
  /// </summary>
  public class IContextWindowContractToViewAddInAdapter : Extensibility.IContextWindow
  {
    private Contract.IContextWindowContract m_contract;
    private ContractHandle m_handle;

  
    public IContextWindowContractToViewAddInAdapter(Contract.IContextWindowContract contract)
    {
      m_contract = contract;
      
      // This field is never read, but it holds the contract's lifetime token. Without it, the
      // contract could be released while this view is still in use.
      m_handle = new ContractHandle(m_contract);
    }

    public Extensibility.IVeeObject  Model
    { 
      get
      {
        // The model is converted on every read, so don't rely on reference equality between reads.
        return IVeeObjectAddInAdapter.ContractToViewAdapter(m_contract.Model);
      }
    }


    public string  FullName
    { 
      get
      {
        return m_contract.FullName;
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.IContextWindowContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
