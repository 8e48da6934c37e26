/*
 * Presents an add-in-side IVeeObject to the host as an IVeeObjectContract, with properties
 * forwarded to the view. For the title-changed event it maps each host callback contract to the
 * local delegate built for it. A later remove can then detach exactly the delegate that was
 * attached. Adding always removes first, so registering the same callback twice leaves a single
 * subscription.
 */
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Permissions;

namespace Agilent.Vee.AddInSideAdapter
{
  using Extensibility = Agilent.Vee.Extensibility;
  using Contract = Agilent.Vee.Contract;

  
  public class IVeeObjectViewToContractAddInAdapter : ContractBase, Contract.IVeeObjectContract
  {
    private Extensibility.IVeeObject m_view;
    /// <summary>
    /// Keys are callback contracts compared by default equality; each value is the delegate
    /// currently attached to the view's event for that callback.
    /// </summary>
    private Dictionary<Contract.IVeeObjectEventHandlerContract, EventHandler<Extensibility.VeeObjectEventArgs>> m_veeObjectTitleChangedHandlers;

  
    public IVeeObjectViewToContractAddInAdapter(Extensibility.IVeeObject view)
    {
      this.m_view = view;
      this.m_veeObjectTitleChangedHandlers = new Dictionary<Contract.IVeeObjectEventHandlerContract, 
                  EventHandler<Extensibility.VeeObjectEventArgs>>();
    }

    public string Id
    { 
      get
      {
        return this.m_view.Id;
      }
    }


    public Agilent.Vee.Contract.ICodeModelContract CodeModel
    { 
      get
      {
        return ICodeModelAddInAdapter.ViewToContractAdapter(this.m_view.CodeModel);
      }
    }


    public string Title
    { 
      get
      {
        return this.m_view.Title;
      }
    }


    public string FullName
    { 
      get
      {
        return this.m_view.FullName;
      }
    }


    public string DeviceName
    { 
      get
      {
        return this.m_view.DeviceName;
      }
    }


    public Agilent.Vee.Contract.IContextContract Context
    { 
      get
      {
        return IContextAddInAdapter.ViewToContractAdapter(this.m_view.Context);
      }
    }


    public string Description
    { 
      get
      {
        return this.m_view.Description;
      }
    }


    public void MakeVisible()
    {
      this.m_view.MakeVisible();
    }


    public void VeeObjectTitleChangedEventAdd(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
    {
      // Any earlier registration for this callback is dropped first. Otherwise the overwrite below
      // would lose the old delegate while it stayed attached to the view.
      this.VeeObjectTitleChangedEventRemove(handler);
      // The wrapper forwards each view event to the callback contract, converting the arguments on
      // the way.
      System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> viewHandler = 
        new IVeeObjectEventHandlerContractToViewAddInAdapter(handler).Handler;
      
      this.m_view.VeeObjectTitleChanged += viewHandler;
      
      this.m_veeObjectTitleChangedHandlers[handler] = viewHandler;
    }


    public void VeeObjectTitleChangedEventRemove(Agilent.Vee.Contract.IVeeObjectEventHandlerContract handler)
    {
      System.EventHandler<Agilent.Vee.Extensibility.VeeObjectEventArgs> viewHandler;
      
      // A callback that is not in the map is ignored, so removing one that was never added does
      // nothing.
      if (this.m_veeObjectTitleChangedHandlers.TryGetValue(handler, out viewHandler))
      {
        this.m_veeObjectTitleChangedHandlers.Remove(handler);
      
        // The exact delegate stored at add time is detached. A delegate built on a fresh wrapper
        // would have a different target and would not match.
        this.m_view.VeeObjectTitleChanged -= viewHandler;
      }
    }
    
    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.IVeeObject GetSourceView()
    {
      return this.m_view;
    }
  }
}
