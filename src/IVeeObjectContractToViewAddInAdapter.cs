/*
 * Presents a contract object from the host as an add-in-side IVeeObject. Plain properties read
 * through to the contract on each call, and object-valued ones are converted by their adapters.
 * The constructor wraps the contract in a ContractHandle, which keeps its lifetime token held. It
 * also builds one callback contract that calls FireVeeObjectTitleChanged by reflection. That
 * callback is registered with the contract when the first local subscriber arrives and is
 * withdrawn when the last one leaves.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Permissions;

namespace Agilent.Vee.AddInSideAdapter
{
  using Extensibility = Agilent.Vee.Extensibility;
  using Contract = Agilent.Vee.Contract;

  
  public class IVeeObjectContractToViewAddInAdapter : Extensibility.IVeeObject
  {
    private Contract.IVeeObjectContract m_contract;
    /// <summary>
    /// Holding the handle keeps the contract's lifetime token acquired for as long as this adapter
    /// is reachable.
    /// </summary>
    private ContractHandle m_handle;
    /// <summary>
    /// One callback instance is kept so that the object passed to the contract's add call is the
    /// same one later passed to its remove call.
    /// </summary>
    private IVeeObjectEventHandlerViewToContractAddInAdapter m_veeObjectTitleChangedHandler;
    private static MethodInfo s_veeObjectTitleChangedEventAddFire;
    
  
    static IVeeObjectContractToViewAddInAdapter()
    {
      // NonPublic and Instance are both required because the target is a protected instance
      // method; without them GetMethod returns null.
      s_veeObjectTitleChangedEventAddFire = typeof(IVeeObjectContractToViewAddInAdapter).GetMethod("FireVeeObjectTitleChanged", 
                    BindingFlags.NonPublic | BindingFlags.Instance);
    }

    
    public IVeeObjectContractToViewAddInAdapter(Contract.IVeeObjectContract contract)
    {
      m_contract = contract;
      
      m_handle = new ContractHandle(m_contract);
      
      m_veeObjectTitleChangedHandler =
        new IVeeObjectEventHandlerViewToContractAddInAdapter(this, s_veeObjectTitleChangedEventAddFire);
    }

    public string  Id
    { 
      get
      {
        return m_contract.Id;
      }
    }


    public Extensibility.ICodeModel  CodeModel
    { 
      get
      {
        return ICodeModelAddInAdapter.ContractToViewAdapter(m_contract.CodeModel);
      }
    }


    public string  Title
    { 
      get
      {
        return m_contract.Title;
      }
    }


    public string  FullName
    { 
      get
      {
        return m_contract.FullName;
      }
    }


    public string  DeviceName
    { 
      get
      {
        return m_contract.DeviceName;
      }
    }


    public Extensibility.IContext  Context
    { 
      get
      {
        return IContextAddInAdapter.ContractToViewAdapter(m_contract.Context);
      }
    }


    public string  Description
    { 
      get
      {
        return m_contract.Description;
      }
    }


    public void  MakeVisible()
    {
      m_contract.MakeVisible();
    }


    private event EventHandler<Extensibility.VeeObjectEventArgs> m_veeObjectTitleChanged;
    public event EventHandler<Extensibility.VeeObjectEventArgs> VeeObjectTitleChanged
    { 
      add
      {
        // Only the first local subscriber registers the callback, so the contract holds one
        // registration however many local handlers there are.
        if (m_veeObjectTitleChanged == null)
        {
          m_contract.VeeObjectTitleChangedEventAdd(m_veeObjectTitleChangedHandler);
        }
        m_veeObjectTitleChanged += value;
      }

      remove
      {
        m_veeObjectTitleChanged -= value;
        // When the last handler leaves, the field becomes null and the registration is withdrawn.
        // Removing from an already empty event also reaches this call.
        if (m_veeObjectTitleChanged == null)
        {
          m_contract.VeeObjectTitleChangedEventRemove(m_veeObjectTitleChangedHandler);
        }
      }
    }


    /// <summary>
    /// The callback adapter invokes this method when the contract raises the event. The sender
    /// passed on is this adapter, not the contract.
    /// </summary>
    protected void FireVeeObjectTitleChanged(Extensibility.VeeObjectEventArgs args)
    {
      if (m_veeObjectTitleChanged != null)
      {
        m_veeObjectTitleChanged(this, args);
      }
    }

    // Internal method to get the wrapped contract object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Contract.IVeeObjectContract GetSourceContract()
    {
      return m_contract;
    }
  }
}
