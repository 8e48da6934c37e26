using System;
using System.Reflection;
using Agilent.Vee.Contract;
using System.AddIn.Pipeline;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Subscriber delegate/method for internally raised events.
    /// </summary>
    [AddInAdapter]
    public class IExecutionModeEventHandlerViewToContractAddInAdapter : ContractBase, IExecutionModeEventHandlerContract
    {
        private object m_view;
        /// <summary>
        /// Invoked on m_view per event with a single
        /// ExecutionModeEventArgsContractToViewAddInAdapter argument, so its parameter type must
        /// accept that wrapper.
        /// </summary>
        private MethodInfo m_event;
        /// <summary>
        /// Subscriber delegate/method for internally raised events.
        /// </summary>
        public IExecutionModeEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
        {
            m_view = view;
            m_event = eventInfo;
        }
        /// <summary>
        /// Subscriber delegate/method for internally raised events.
        /// </summary>
        public void EventHandler(IExecutionModeEventArgsContract eventArgs)
        {
            // A null m_view only works when m_event is static. Exceptions from the target surface
            // as TargetInvocationException.
            m_event.Invoke(m_view, new object[] { 
                new ExecutionModeEventArgsContractToViewAddInAdapter(eventArgs) });
        }

        /// <summary>
        /// Internal method to get the View that was the source of this adapter.
        /// </summary>
        internal object GetSourceView()
        {
            return (m_view);
        }
    }
}
