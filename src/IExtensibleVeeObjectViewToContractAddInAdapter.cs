/*
 * Exposes an add-in's IExtensibleVeeObject as an IExtensibleVeeObjectContract, marked with
 * AddInAdapter so the add-in pipeline can find it as the add-in-side adapter. Most methods forward
 * one call to the view and turn its properties into Get and Set methods. Terminal lists go out as
 * IListContract with converters in both directions. The WinForms control is placed in a WPF host
 * and turned into a native-handle contract. The incoming application contract is converted to a
 * view before the view sees it. ModifiedSet and TerminalChanged subscriptions are tracked per
 * handler in two dictionaries so each one can be removed exactly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Windows.Forms;
using System.Drawing;

using Agilent.Vee;
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System.Windows.Forms.Integration;
using System.Windows;

namespace Agilent.Vee.AddInSideAdapter
{
	[AddInAdapter]
	public class IExtensibleVeeObjectViewToContractAddInAdapter : ContractBase, IExtensibleVeeObjectContract
	{
		#region LOCAL_VARIABLES



		private IExtensibleVeeObject m_view;
		/// <summary>
		/// Keyed by contract handler and valued by the delegate subscribed to the view; only the
		/// stored delegate can later be unsubscribed, since a newly built wrapper would not compare
		/// equal.
		/// </summary>
		private Dictionary<IEventHandlerContract, EventHandler> m_modifiedSetHandlers;
		private Dictionary<IEventHandlerContract, EventHandler> m_terminalChangedHandlers;





		#endregion




		#region CONSTRUCTORS



		public IExtensibleVeeObjectViewToContractAddInAdapter(IExtensibleVeeObject extensibleVeeObject)
		{
			m_view = extensibleVeeObject;
			m_modifiedSetHandlers = new Dictionary<IEventHandlerContract,EventHandler>();
			m_terminalChangedHandlers = new Dictionary<IEventHandlerContract, EventHandler>();

		}


		#endregion




		#region METHODS



		public string GetTitle()
		{
			return m_view.Title;
		}



		public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IEvoTerminalContract> GetDataOutputs()
		{
			// CollectionAdapters.ToIListContract uses the first delegate to convert terminal views
			// into contracts on the way out and the second to convert contracts back into views on
			// the way in.
			return CollectionAdapters.ToIListContract(
				m_view.DataOutputs, 
				EvoTerminalViewToContractAddInAdapter.ViewToContractAdapter, 
				EvoTerminalViewToContractAddInAdapter.ContractToViewAdapter);
		}



		public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IEvoTerminalContract> GetDataInputs()
		{
			return CollectionAdapters.ToIListContract(
				m_view.DataInputs, 
				EvoTerminalViewToContractAddInAdapter.ViewToContractAdapter, 
				EvoTerminalViewToContractAddInAdapter.ContractToViewAdapter);
		}



		public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IEvoTerminalContract> GetControlInputs()
		{
			return CollectionAdapters.ToIListContract(
				m_view.ControlInputs, 
				EvoTerminalViewToContractAddInAdapter.ViewToContractAdapter, 
				EvoTerminalViewToContractAddInAdapter.ContractToViewAdapter);
		}



		public string GetErrorOutput()
		{
			return m_view.ErrorOutput;
		}



		public void SetErrorOutput(string value)
		{
			m_view.ErrorOutput = value;
		}



		public string GetObjectData()
		{
			return m_view.GetObjectData();
		}



		public void SetObjectData(string data)
		{
			m_view.SetObjectData(data);
		}



		public void ShowHelp()
		{
			m_view.ShowHelp();
		}



		public void PreRun()
		{
			m_view.PreRun();
		}



		public void PostRun()
		{
			m_view.PostRun();
		}



		public void Execute()
		{
			m_view.Execute();
		}



		public System.AddIn.Contract.INativeHandleContract GetControl()
		{
			// Each call builds a new WindowsFormsHost around the control from the view's
			// GetControl. The host is a WPF element, which FrameworkElementAdapters turns into an
			// INativeHandleContract.
			WindowsFormsHost host = new WindowsFormsHost();
			// Sets the host background to the system control colour, so any area the child control
			// does not cover shows that colour.
			host.Background = System.Windows.SystemColors.ControlBrush;
			host.Child = m_view.GetControl();
			return FrameworkElementAdapters.ViewToContractAdapter(host);
		}



		public int GetDefaultWidth()
		{
			return m_view.DefaultWidth;
		}



		public int GetDefaultHeight()
		{
			return m_view.DefaultHeight;
		}



		public void InputEvoTerminalAdded(string name)
		{
            m_view.InputEvoTerminalAdded(name);
		}



		public void InputEvoTerminalRemoved(string name)
		{
			m_view.InputEvoTerminalRemoved(name);
		}



		public void ControlEvoTerminalAdded(string name)
		{
			m_view.ControlEvoTerminalAdded(name);
		}



		public void ControlEvoTerminalRemoved(string name)
		{
			m_view.ControlEvoTerminalRemoved(name);
		}



		public void GetCurrentApplication(IApplicationContract application)
		{
			// The host's application contract is converted to an IApplication view first, so the
			// view only ever receives view types.
			m_view.GetCurrentApplication(IApplicationAddInAdapter.ContractToViewAdapter(application));
		}



		public virtual void ModifiedSetEventAdd(IEventHandlerContract handler)
		{
			// Clearing first means adding the same handler twice leaves one subscription on the
			// view and one dictionary entry.
			ModifiedSetEventRemove(handler);
			EventHandler asEventHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.ModifiedSet += asEventHandler;
			m_modifiedSetHandlers[handler] = asEventHandler;
		}



		public virtual void ModifiedSetEventRemove(IEventHandlerContract handler)
		{
			EventHandler asEventHandler;
			// Unknown handlers fall through with no effect, which the Add method relies on.
			if (m_modifiedSetHandlers.TryGetValue(handler, out asEventHandler))
			{
				m_modifiedSetHandlers.Remove(handler);
				m_view.ModifiedSet -= asEventHandler;
			}
		}



		/// <summary>
		/// Virtual like the ModifiedSet pair, so a derived adapter can override it; it shares no
		/// dictionary or state with ModifiedSet.
		/// </summary>
		public virtual void TerminalChangedEventAdd(IEventHandlerContract handler)
		{
			TerminalChangedEventRemove(handler);
			EventHandler asEventHandler = new EventHandler(new IEventHandlerContractToViewAddInAdapter(handler).Handler);
			m_view.TerminalChanged += asEventHandler;
			m_terminalChangedHandlers[handler] = asEventHandler;
		}



		public virtual void TerminalChangedEventRemove(IEventHandlerContract handler)
		{
			EventHandler asEventHandler;
			if (m_terminalChangedHandlers.TryGetValue(handler, out asEventHandler))
			{
				m_terminalChangedHandlers.Remove(handler);
				m_view.TerminalChanged -= asEventHandler;
			}
		}




		#endregion
	}
}
