/*
 * Exposes an add-in-side IProject view as an IProjectContract, forwarding members to the view and
 * converting results into their contract forms. Remote ExecutionModeChanged subscribers arrive as
 * handler contracts. Each one is wrapped in a view-side delegate, subscribed to the view and
 * remembered in a dictionary, so removal can unsubscribe that same delegate.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
    public class IProjectViewToContractAddInAdapter : ContractBase, IProjectContract
    {
        private IProject m_view;
        /// <summary>
        /// Maps each handler contract to the delegate attached to the view, with at most one entry
        /// per handler.
        /// </summary>
        private Dictionary<IExecutionModeEventHandlerContract, EventHandler<ExecutionModeEventArgs>> m_executionModeChangedHandlers;

        public IProjectViewToContractAddInAdapter(IProject view)
        {
            this.m_view = view;
            this.m_executionModeChangedHandlers = new Dictionary<IExecutionModeEventHandlerContract, EventHandler<ExecutionModeEventArgs>>();
        }

        public ICodeModelContract CodeModel
        {
            get
            {
                return ICodeModelAddInAdapter.ViewToContractAdapter(this.m_view.CodeModel);
            }
        }

        public ExecutionModeContract ExecutionMode
        {
            get
            {
                return ExecutionModeAddInAdapter.ViewToContractAdapter(this.m_view.ExecutionMode);
            }
            set
            {
                // The incoming contract value is mapped to the view's execution mode before
                // assignment.
                this.m_view.ExecutionMode = ExecutionModeAddInAdapter.ContractToViewAdapter(value);
            }
        }

        public ISolutionContract Solution
        {
            get
            {
                return ISolutionAddInAdapter.ViewToContractAdapter(this.m_view.Solution);
            }
        }

        public string GetExecutionModeName()
        {
            return this.m_view.GetExecutionModeName();
        }

        public void Merge(string fileName)
        {
            this.m_view.Merge(fileName);
        }

        public void MergeLibrary(string fileName)
        {
            this.m_view.MergeLibrary(fileName);
        }

        public void ExecutionModeChangedEventAdd(IExecutionModeEventHandlerContract handler)
        {
            // Removing any earlier registration first means adding the same handler twice still
            // leaves a single subscription on the view.
            this.ExecutionModeChangedEventRemove(handler);
            EventHandler<ExecutionModeEventArgs> eventHandler = new EventHandler<ExecutionModeEventArgs>(new IExecutionModeEventHandlerContractToViewAddInAdapter(handler).Handler);
            this.m_view.ExecutionModeChanged += eventHandler;
            this.m_executionModeChangedHandlers[handler] = eventHandler;
        }

        public void ExecutionModeChangedEventRemove(IExecutionModeEventHandlerContract handler)
        {
            EventHandler<ExecutionModeEventArgs> eventHandler;
            // Unknown handlers are ignored, so a repeated removal does nothing.
            if (!this.m_executionModeChangedHandlers.TryGetValue(handler, out eventHandler))
                return;
            this.m_executionModeChangedHandlers.Remove(handler);
            this.m_view.ExecutionModeChanged -= eventHandler;
        }

        /// <summary>
        /// Returns the wrapped view; IProjectAddInAdapter.ContractToViewAdapter uses it to unwrap
        /// an in-AppDomain adapter.
        /// </summary>
        internal IProject GetSourceView()
        {
            return this.m_view;
        }
    }
}
