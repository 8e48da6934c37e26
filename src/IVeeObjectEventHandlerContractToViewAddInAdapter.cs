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

  
  public class IVeeObjectEventHandlerContractToViewAddInAdapter
  {
    private Contract.IVeeObjectEventHandlerContract m_contract;
    private ContractHandle m_handle;

  
    public IVeeObjectEventHandlerContractToViewAddInAdapter(Contract.IVeeObjectEventHandlerContract contract)
    {
      m_contract = contract;
      
      // Keeps a lifetime token on the contract for as long as this adapter lives.
      m_handle = new ContractHandle(m_contract);
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.IVeeObjectEventHandlerContract GetSourceContract()
    {
      return m_contract;
    }

    /// <summary>
    /// The signature matches EventHandler&lt;VeeObjectEventArgs&gt;, so this can be subscribed to a
    /// view event. The sender is dropped and the args are converted before forwarding.
    /// </summary>
    public void Handler(object sender, Extensibility.VeeObjectEventArgs args)
    {
      m_contract.EventHandler(VeeObjectEventArgsAddInAdapter.ViewToContractAdapter(args));
    }
  }
}
