/*
 * Presents an add-in-side variable view to the host as a contract object. Every contract member
 * reads through to the view on each call, and nothing is cached. Scope and type values are
 * converted by single casts in their adapters.
 */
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

  
  public class IVariableViewToContractAddInAdapter : ContractBase, Contract.IVariableContract
  {
    /// <summary>
    /// Set once in the constructor and never null-checked, so a null view fails only when a member
    /// is first used.
    /// </summary>
    private Extensibility.IVariable m_view;

    
    public IVariableViewToContractAddInAdapter(Extensibility.IVariable view)
    {
      this.m_view = view;
    }

    public int Dimension
    { 
      get
      {
        return this.m_view.Dimension;
      }
    }


    public string Name
    { 
      get
      {
        return this.m_view.Name;
      }
    }


    public Agilent.Vee.Contract.VariableScopeContract Scope
    { 
      get
      {
        // The scope value goes through the adapter's cast, so the contract sees the same
        // underlying value the view holds.
        return VariableScopeAddInAdapter.ViewToContractAdapter(this.m_view.Scope);
      }
    }


    public Agilent.Vee.Contract.VariableTypeContract Type
    { 
      get
      {
        return VariableTypeAddInAdapter.ViewToContractAdapter(this.m_view.Type);
      }
    }


    public void ViewVariable()
    {
      this.m_view.ViewVariable();
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal Extensibility.IVariable GetSourceView()
    {
      return this.m_view;
    }
  }
}
