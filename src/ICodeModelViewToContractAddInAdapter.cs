/*
 * Exposes an add-in side ICodeModel view as ICodeModelContract. Each property getter builds a new
 * wrapper on every call. Lists go through CollectionAdapters.ToIListContract with the element
 * adapter's converter pair, and single objects go through the matching ViewToContractAdapter.
 * Contract events arrive as Add and Remove calls carrying handler contracts. Each handler is
 * wrapped in a delegate that is subscribed to the view's event. One dictionary per event remembers
 * that delegate, so a later Remove with the same handler contract can unsubscribe it.
 * GetSourceView hands the wrapped view back to code in this assembly.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;

namespace Agilent.Vee.AddInSideAdapter
{
public class ICodeModelViewToContractAddInAdapter : ContractBase, Agilent.Vee.Contract.ICodeModelContract
{
	private Agilent.Vee.Extensibility.ICodeModel m_view;
	/// <summary>
	/// Each map runs from the handler contract a caller registered to the delegate subscribed on
	/// its behalf. Remove needs this map to find the exact delegate instance to take off the view.
	/// </summary>
	private Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>> m_globalVariableAddedHandlers;
	private Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>> m_globalVariableDeletedHandlers;
	private Dictionary<Agilent.Vee.Contract.ILibraryEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs>> m_libraryDeletedHandlers;
	private Dictionary<Agilent.Vee.Contract.ILibraryEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs>> m_libraryLoadedHandlers;
	/// <summary>
	/// All four maps start empty, and the view is stored as given.
	/// </summary>
	public ICodeModelViewToContractAddInAdapter(Agilent.Vee.Extensibility.ICodeModel view)
	{
		this.m_view = view;
		this.m_globalVariableAddedHandlers = new Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>>();
		this.m_globalVariableDeletedHandlers = new Dictionary<Agilent.Vee.Contract.IVariableEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs>>();
		this.m_libraryDeletedHandlers = new Dictionary<Agilent.Vee.Contract.ILibraryEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs>>();
		this.m_libraryLoadedHandlers = new Dictionary<Agilent.Vee.Contract.ILibraryEventHandlerContract, System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs>>();
	}
	public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.IGlobalVariableContract> GlobalVariables
	{
		get
		{
			// ToIListContract receives both converters, so elements become contracts when read and
			// views again when written.
			return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<Agilent.Vee.Extensibility.IGlobalVariable, Agilent.Vee.Contract.IGlobalVariableContract>(this.m_view.GlobalVariables, Agilent.Vee.AddInSideAdapter.IGlobalVariableAddInAdapter.ViewToContractAdapter, Agilent.Vee.AddInSideAdapter.IGlobalVariableAddInAdapter.ContractToViewAdapter);
		}
	}
	public System.AddIn.Contract.IListContract<Agilent.Vee.Contract.ILibraryContract> ImportedLibraries
	{
		get
		{
			return System.AddIn.Pipeline.CollectionAdapters.ToIListContract<Agilent.Vee.Extensibility.ILibrary, Agilent.Vee.Contract.ILibraryContract>(this.m_view.ImportedLibraries, Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ViewToContractAdapter, Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ContractToViewAdapter);
		}
	}
	public Agilent.Vee.Contract.IUserFunctionLibraryContract LocalUserFunctionLibrary
	{
		get
		{
			// Single objects are likewise converted anew on each read, through their own adapter
			// class.
			return Agilent.Vee.AddInSideAdapter.IUserFunctionLibraryAddInAdapter.ViewToContractAdapter(this.m_view.LocalUserFunctionLibrary);
		}
	}
	public Agilent.Vee.Contract.IMainUserObjectContract Main
	{
		get
		{
			return Agilent.Vee.AddInSideAdapter.IMainUserObjectAddInAdapter.ViewToContractAdapter(this.m_view.Main);
		}
	}
	public Agilent.Vee.Contract.IProjectContract Project
	{
		get
		{
			return Agilent.Vee.AddInSideAdapter.IProjectAddInAdapter.ViewToContractAdapter(this.m_view.Project);
		}
	}
	public void GlobalVariableAddedEventAdd(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
	{
		// Removing first means a handler added twice is subscribed only once: Add(h) followed by
		// Add(h) leaves one delegate on the view and one map entry.
		this.GlobalVariableAddedEventRemove(handler);
		// The handler contract is wrapped in an adapter object, and that object's Handler method
		// is subscribed. When the view raises its event, the call is passed on to the contract.
		System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> adapterHandler = new Agilent.Vee.AddInSideAdapter.IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
		this.m_view.GlobalVariableAdded += adapterHandler;
		// Recorded after subscribing, so the map holds the delegate currently attached for this
		// handler.
		this.m_globalVariableAddedHandlers[handler] = adapterHandler;
	}
	public void GlobalVariableAddedEventRemove(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
	{
		System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> adapterHandler;
		// A handler that was never added, or was already removed, is ignored without error.
		if (this.m_globalVariableAddedHandlers.TryGetValue(handler, out adapterHandler))
		{
			this.m_globalVariableAddedHandlers.Remove(handler);
			// Uses the stored delegate, because a delegate bound to a fresh wrapper object would
			// not equal the subscribed one, and -= would then remove nothing.
			this.m_view.GlobalVariableAdded -= adapterHandler;
		}
	}
	/// <summary>
	/// Follows the same replace-then-record pattern as GlobalVariableAddedEventAdd, for
	/// GlobalVariableDeleted.
	/// </summary>
	public void GlobalVariableDeletedEventAdd(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
	{
		this.GlobalVariableDeletedEventRemove(handler);
		System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> adapterHandler = new Agilent.Vee.AddInSideAdapter.IVariableEventHandlerContractToViewAddInAdapter(handler).Handler;
		this.m_view.GlobalVariableDeleted += adapterHandler;
		this.m_globalVariableDeletedHandlers[handler] = adapterHandler;
	}
	public void GlobalVariableDeletedEventRemove(Agilent.Vee.Contract.IVariableEventHandlerContract handler)
	{
		System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> adapterHandler;
		if (this.m_globalVariableDeletedHandlers.TryGetValue(handler, out adapterHandler))
		{
			this.m_globalVariableDeletedHandlers.Remove(handler);
			this.m_view.GlobalVariableDeleted -= adapterHandler;
		}
	}
	/// <summary>
	/// The library events follow the same pattern, wrapping handlers with
	/// ILibraryEventHandlerContractToViewAddInAdapter.
	/// </summary>
	public void LibraryDeletedEventAdd(Agilent.Vee.Contract.ILibraryEventHandlerContract handler)
	{
		this.LibraryDeletedEventRemove(handler);
		System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> adapterHandler = new Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerContractToViewAddInAdapter(handler).Handler;
		this.m_view.LibraryDeleted += adapterHandler;
		this.m_libraryDeletedHandlers[handler] = adapterHandler;
	}
	public void LibraryDeletedEventRemove(Agilent.Vee.Contract.ILibraryEventHandlerContract handler)
	{
		System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> adapterHandler;
		if (this.m_libraryDeletedHandlers.TryGetValue(handler, out adapterHandler))
		{
			this.m_libraryDeletedHandlers.Remove(handler);
			this.m_view.LibraryDeleted -= adapterHandler;
		}
	}
	public void LibraryLoadedEventAdd(Agilent.Vee.Contract.ILibraryEventHandlerContract handler)
	{
		this.LibraryLoadedEventRemove(handler);
		System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> adapterHandler = new Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerContractToViewAddInAdapter(handler).Handler;
		this.m_view.LibraryLoaded += adapterHandler;
		this.m_libraryLoadedHandlers[handler] = adapterHandler;
	}
	public void LibraryLoadedEventRemove(Agilent.Vee.Contract.ILibraryEventHandlerContract handler)
	{
		System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> adapterHandler;
		if (this.m_libraryLoadedHandlers.TryGetValue(handler, out adapterHandler))
		{
			this.m_libraryLoadedHandlers.Remove(handler);
			this.m_view.LibraryLoaded -= adapterHandler;
		}
	}
	internal Agilent.Vee.Extensibility.ICodeModel GetSourceView()
	{
		return this.m_view;
	}
}
}
