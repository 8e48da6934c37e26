using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Collections.Generic;

using Agilent.Vee.AddInView;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
	[AddInAdapter]
	public class IProjectViewToContractAddInAdapter : ContractBase, IProjectContract
	{
		private IProject m_view;
		#region Events and Handlers
		private Dictionary<IExecutionModeEventHandlerContract, EventHandler<ExecutionModeEventArgs>> m_executionModeChangedHandlers;
		#endregion
		public IProjectViewToContractAddInAdapter(IProject view)
		{
			m_view = view;
			m_executionModeChangedHandlers = new Dictionary<IExecutionModeEventHandlerContract,EventHandler<ExecutionModeEventArgs>>();
		}
		
		public ICodeModelContract CodeModel
		{
			get { return ICodeModelAddInAdapter.ViewToContractAdapter(m_view.CodeModel); }
		}
		public ExecutionModeContract ExecutionMode
		{
			get { return ExecutionModeAddInAdapter.ViewToContractAdapter(m_view.ExecutionMode); }
			set { m_view.ExecutionMode = ExecutionModeAddInAdapter.ContractToViewAdapter(value); }
		}
		public ISolutionContract Solution
		{
			get { return ISolutionAddInAdapter.ViewToContractAdapter(m_view.Solution); }
		}

		public string GetExecutionModeName() {
		  return m_view.GetExecutionModeName();
		}
		
		public void Merge(string fileName) {
		  m_view.Merge(fileName);
		}

		public void MergeLibrary(string fileName) {
		  m_view.MergeLibrary(fileName);
		}
		
		public void ExecutionModeChangedEventAdd(IExecutionModeEventHandlerContract handler)
		{
			EventHandler<ExecutionModeEventArgs> viewHandler = new IExecutionModeEventHandlerContractToViewAddInAdapter(handler).Handler;
			m_view.ExecutionModeChanged += viewHandler;
			m_executionModeChangedHandlers[handler] = viewHandler;
		}

		public void ExecutionModeChangedEventRemove(IExecutionModeEventHandlerContract handler) {
			EventHandler<ExecutionModeEventArgs> viewHandler;
			if (m_executionModeChangedHandlers.TryGetValue(handler, out viewHandler)) {
				m_executionModeChangedHandlers.Remove(handler);
				m_view.ExecutionModeChanged -= viewHandler;
			}
		}
		
		internal IProject GetSourceView()
		{
			return m_view;
		}
	}
}
