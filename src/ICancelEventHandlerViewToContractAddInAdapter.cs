/*
 * Turns a handler contract call into a reflective call on an add-in method, wrapping the incoming
 * contract as CancelEventArgs and copying the resulting Cancel back to the contract.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Reflection;
using System.Windows.Forms;

namespace Agilent.Vee.AddInSideAdapter
{
    public class ICancelEventHandlerViewToContractAddInAdapter : ContractBase, ICancelEventHandlerContract
    {
        private Object m_view;
        /// <summary>
        /// The method must accept a single argument that a CancelEventArgs can be passed to; m_view
        /// is the instance it is invoked on.
        /// </summary>
        private MethodInfo m_event;

        public ICancelEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
        {
            m_view = view;
            m_event = eventInfo;
        }

        public void EventHandler(ICancelEventArgsContract eventArgs)
        {
            System.ComponentModel.CancelEventArgs args = new CancelEventArgsContractToViewAddInAdapter(eventArgs);
            // Exceptions thrown by the handler arrive wrapped in TargetInvocationException.
            m_event.Invoke(m_view, new Object[] { args });
            // args is typed CancelEventArgs, so this reads the base value the handler set rather
            // than the adapter's hiding property; copying it back is what returns the handler's
            // decision to the caller.
            eventArgs.Cancel = args.Cancel;
        }
        internal Object GetSourceView()
        {
            return m_view;
        }

    }
}
