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

  
  /// <summary>
  /// Contract side of an add-in event. When the host calls EventHandler, m_event runs on m_view.
  /// </summary>
  public class IVeeObjectEventHandlerViewToContractAddInAdapter : ContractBase, Contract.IVeeObjectEventHandlerContract
  {
    private object m_view;
    private MethodInfo m_event;

  
    public IVeeObjectEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
    {
      m_view = view;
      
      m_event = eventInfo;
    }

    public void EventHandler(Agilent.Vee.Contract.IVeeObjectEventArgsContract eventArgs)
    {
      // m_event must be an instance method on m_view taking one parameter that accepts the wrapped
      // args. Anything it throws arrives wrapped in TargetInvocationException.
      m_event.Invoke(m_view, new object[] {new VeeObjectEventArgsContractToViewAddInAdapter(eventArgs)});
    }

    // Internal method to get the wrapped view object, this allows internal code
    // to avoid going through added wrappings when they are unnecessary
    internal object GetSourceView()
    {
      return m_view;
    }
  }
}
