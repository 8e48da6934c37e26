/*
 * Converts event arguments in both directions between the add-in's EventArgs view and the
 * IEventArgsContract that crosses the isolation boundary. Each direction first checks whether its
 * input is a wrapper made by the other direction. If so, it hands back the wrapped object instead
 * of nesting another layer.
 */
using System;
using System.AddIn.Pipeline;
using System.AddIn.Contract;
using Agilent.Vee.Contract;

namespace Agilent.Vee.AddInSideAdapter
{
    public class EventArgsAddInAdapter
    {
        internal static EventArgs ContractToViewAdapter(IEventArgsContract contract)
        {
            // Only a local object of exactly the view-to-contract type is unwrapped. A proxy from
            // another app domain, or a subclass, gets a new contract-to-view wrapper.
            return (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) &&
                    contract.GetType().Equals(typeof(EventArgsViewToContractAddInAdapter)))
                ? ((EventArgsViewToContractAddInAdapter)contract).GetSourceView()
                : new EventArgsContractToViewAddInAdapter(contract);
        }

        internal static IEventArgsContract ViewToContractAdapter(EventArgs view)
        {
            // No app-domain check is made for views. A null view throws NullReferenceException at
            // GetType.
            return (view.GetType().Equals(typeof(EventArgsContractToViewAddInAdapter)))
                ? ((EventArgsContractToViewAddInAdapter)view).GetSourceContract()
                : new EventArgsViewToContractAddInAdapter(view);
        }
    }

    public class EventArgsContractToViewAddInAdapter : EventArgs
    {
        private readonly IEventArgsContract m_contract;
        private readonly ContractHandle m_handle;

        public EventArgsContractToViewAddInAdapter(IEventArgsContract contract)
        {
            //populate contract handle
            m_contract = contract;
            // The handle holds a lifetime token on the contract for as long as this wrapper lives.
            m_handle = new ContractHandle(m_contract);
        }

        internal IEventArgsContract GetSourceContract() { return m_contract; }
    }

    public class EventArgsViewToContractAddInAdapter : ContractBase, IEventArgsContract
    {
        private readonly EventArgs m_view;

        public EventArgsViewToContractAddInAdapter(EventArgs view)
        {
            m_view = view;
        }

        internal EventArgs GetSourceView() { return m_view; }
    }
}
