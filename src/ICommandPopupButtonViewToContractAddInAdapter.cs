/*
 * Exposes an add-in's ICommandPopupButton view to the host as a contract. Properties and
 * UpdateState pass straight through to the view. Each of the three events is bridged by wrapping
 * the host's contract handler in a delegate, subscribing that delegate on the view and storing it
 * in a dictionary keyed by the contract handler. A later remove looks up that entry and
 * unsubscribes the exact delegate that was added.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Agilent.Vee.AddInSideAdapter
{
public class ICommandPopupButtonViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.ICommandPopupButtonContract
{
	private Agilent.Vee.Extensibility.ICommandPopupButton m_view;
	/// <summary>
	/// Each dictionary maps a host handler to the delegate subscribed for it; an entry exists
	/// exactly while its delegate is attached to the view's event.
	/// </summary>
	private Dictionary<Agilent.Vee.Contract.ICancelEventHandlerContract, CancelEventHandler> m_updatingStateHandlers;
	private Dictionary<Agilent.Vee.Contract.IEventHandlerContract, EventHandler> m_updatedStateHandlers;
	private Dictionary<Agilent.Vee.Contract.IPropertyChangedEventHandlerContract, PropertyChangedEventHandler> m_propertyChangedHandlers;
	public ICommandPopupButtonViewToContractAddInAdapter(Agilent.Vee.Extensibility.ICommandPopupButton view)
	{
		m_view = view;
		m_updatingStateHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.ICancelEventHandlerContract, System.ComponentModel.CancelEventHandler>();
		m_updatedStateHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IEventHandlerContract, System.EventHandler>();
		m_propertyChangedHandlers = new System.Collections.Generic.Dictionary<Agilent.Vee.Contract.IPropertyChangedEventHandlerContract, System.ComponentModel.PropertyChangedEventHandler>();
	}
	public string Category
	{
		get
		{
			return this.m_view.Category;
		}
	}
	public string Name
	{
		get
		{
			return this.m_view.Name;
		}
	}
	public string FullName
	{
		get
		{
			return this.m_view.FullName;
		}
	}
	public string Caption
	{
		get
		{
			return this.m_view.Caption;
		}
		set
		{
			this.m_view.Caption = value;
		}
	}
	public string ToolTipText
	{
		get
		{
			return this.m_view.ToolTipText;
		}
		set
		{
			this.m_view.ToolTipText = value;
		}
	}
	public bool ToolTipEnabled
	{
		get
		{
			return this.m_view.ToolTipEnabled;
		}
		set
		{
			this.m_view.ToolTipEnabled = value;
		}
	}
	public bool Enabled
	{
		get
		{
			return this.m_view.Enabled;
		}
		set
		{
			this.m_view.Enabled = value;
		}
	}
	public System.Drawing.Image Image
	{
		get
		{
			return this.m_view.Image;
		}
		set
		{
			this.m_view.Image = value;
		}
	}
	public System.Windows.Forms.Keys KeyBinding
	{
		get
		{
			return this.m_view.KeyBinding;
		}
		set
		{
			this.m_view.KeyBinding = value;
		}
	}
	public void UpdateState()
	{
		this.m_view.UpdateState();
	}
	public void UpdatingStateEventAdd(Agilent.Vee.Contract.ICancelEventHandlerContract handler)
	{
		// Removing first means adding the same handler twice leaves one subscription: the second
		// add unsubscribes the first delegate before subscribing a new one and overwriting the
		// entry.
		this.UpdatingStateEventRemove(handler);
		System.ComponentModel.CancelEventHandler h = new System.ComponentModel.CancelEventHandler(new Agilent.Vee.AddInSideAdapter.ICancelEventHandlerContractToViewAddInAdapter(handler).Handler);
		this.m_view.UpdatingState += h;
		this.m_updatingStateHandlers[handler] = h;
	}
	public void UpdatingStateEventRemove(Agilent.Vee.Contract.ICancelEventHandlerContract handler)
	{
		System.ComponentModel.CancelEventHandler h;
		// A handler that was never added, or was already removed, is ignored.
		if (this.m_updatingStateHandlers.TryGetValue(handler, out h))
		{
			this.m_updatingStateHandlers.Remove(handler);
			this.m_view.UpdatingState -= h;
		}
	}
	public void UpdatedStateEventAdd(Agilent.Vee.Contract.IEventHandlerContract handler)
	{
		// Same remove-then-add rule as UpdatingStateEventAdd, so a repeated add never doubles the
		// subscription.
		this.UpdatedStateEventRemove(handler);
		System.EventHandler h = new System.EventHandler(new Agilent.Vee.AddInSideAdapter.IEventHandlerContractToViewAddInAdapter(handler).Handler);
		this.m_view.UpdatedState += h;
		this.m_updatedStateHandlers[handler] = h;
	}
	public void UpdatedStateEventRemove(Agilent.Vee.Contract.IEventHandlerContract handler)
	{
		System.EventHandler h;
		if (this.m_updatedStateHandlers.TryGetValue(handler, out h))
		{
			this.m_updatedStateHandlers.Remove(handler);
			this.m_view.UpdatedState -= h;
		}
	}

	public void PropertyChangedEventAdd(Agilent.Vee.Contract.IPropertyChangedEventHandlerContract handler)
	{
		// Same remove-then-add rule, so one host handler maps to at most one delegate on the view.
		this.PropertyChangedEventRemove(handler);
		System.ComponentModel.PropertyChangedEventHandler h = new System.ComponentModel.PropertyChangedEventHandler(new Agilent.Vee.AddInSideAdapter.IPropertyChangedEventHandlerContractToViewAddInAdapter(handler).Handler);
		this.m_view.PropertyChanged += h;
		this.m_propertyChangedHandlers[handler] = h;
	}
	public void PropertyChangedEventRemove(Agilent.Vee.Contract.IPropertyChangedEventHandlerContract handler)
	{
		System.ComponentModel.PropertyChangedEventHandler h;
		if (this.m_propertyChangedHandlers.TryGetValue(handler, out h))
		{
			this.m_propertyChangedHandlers.Remove(handler);
			this.m_view.PropertyChanged -= h;
		}
	}
	/// <summary>
	/// Returns the wrapped view unchanged.
	/// </summary>
	internal Agilent.Vee.Extensibility.ICommandPopupButton GetSourceView()
	{
		return this.m_view;
	}
}
}
