/*
 * Exposes a view-side method as an IUserFunctionEventHandlerContract. EventHandler wraps the
 * contract arguments in a view adapter and invokes the stored method on the stored object through
 * reflection.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Reflection;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
	public class IUserFunctionEventHandlerViewToContractAddInAdapter : ContractBase, IUserFunctionEventHandlerContract
	{
		private object m_view;
		private MethodInfo m_event;

		public IUserFunctionEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
		{
			m_view = view;
			m_event = eventInfo;
		}

		public void EventHandler(IUserFunctionEventArgsContract eventArgs)
		{
			// Any exception thrown by the target method reaches the caller wrapped in a
			// TargetInvocationException.
			m_event.Invoke(m_view, new object[]{ new UserFunctionEventArgsContractToViewAddInAdapter(eventArgs)});
		}

		internal object GetSourceView()
		{
			return m_view;
		}
	}
}
