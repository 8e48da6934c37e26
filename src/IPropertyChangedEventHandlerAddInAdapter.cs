/*
 * Bridges property-change notifications across the add-in boundary in both directions. The
 * contract-to-view adapter has a Handler method with the shape of a PropertyChangedEventHandler,
 * so it can be attached to a view event, and it forwards each notification to the contract. The
 * view-to-contract adapter takes contract notifications and calls a reflected method on a view
 * object, passing a view-side wrapper of the arguments.
 */
using System;
using System.AddIn.Pipeline;
using Agilent.Vee.Contract;
using System.Reflection;
using System.AddIn.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    /// <summary>
    /// Class to adapt a Contract to a View.
    /// </summary>
    public class IPropertyChangedEventHandlerContractToViewAddInAdapter
    {

        public IPropertyChangedEventHandlerContractToViewAddInAdapter(IPropertyChangedEventHandlerContract contract)
        {
            m_contract = contract;
            // The handle keeps a lifetime token on the contract for as long as this adapter lives,
            // so the contract stays available while events can still be forwarded.
            m_handle = new ContractHandle(m_contract);
        }
        public void Handler(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // The sender is not forwarded; only the arguments, converted to contract form, cross
            // the boundary.
            m_contract.EventHandler(PropertyChangedEventArgsAddInAdapter.ViewToContractAdapter(args));
        }
        internal IPropertyChangedEventHandlerContract GetSourceContract()
        {
            return m_contract;
        }
#pragma warning disable 0169
        private IPropertyChangedEventHandlerContract m_contract;
        private ContractHandle m_handle;
#pragma warning restore 0169
    }//IPropertyChangedEventHandlerContractToViewAddInAdapter

    /// <summary>
    /// Class to adapt a View to a Contract.
    /// </summary>
    public class IPropertyChangedEventHandlerViewToContractAddInAdapter : ContractBase, IPropertyChangedEventHandlerContract
    {
        public IPropertyChangedEventHandlerViewToContractAddInAdapter(object view, MethodInfo eventInfo)
        {
            m_view = view;
            m_event = eventInfo;
        }
        public void EventHandler(Agilent.Vee.Contract.IPropertyChangedEventArgsContract eventArgs)
        {
            // The reflected method gets a single argument, a new wrapper made on each call, so it
            // must take one parameter of a compatible type; exceptions it throws come back wrapped
            // in TargetInvocationException.
            m_event.Invoke(m_view, new object[] { new PropertyChangedEventArgsContractToViewAddInAdapter(eventArgs) });

        }
        internal object GetSourceView()
        {
            return m_view;
        }
#pragma warning disable 0169
        private object m_view;
        private MethodInfo m_event;
#pragma warning restore 0169
    }

}
