/*
 * Presents a host-side code model contract to add-in code as an ICodeModel view. Property reads go
 * to the contract on every access and convert the results through the matching adapters, so
 * nothing is cached. Each of the four events keeps a local delegate list and registers one handler
 * adapter with the contract only while that list is non-empty. Each handler adapter is built in
 * the constructor with the reflected Fire_ method that raises the local list with this adapter as
 * sender. A ContractHandle keeps the contract alive while the adapter exists.
 */
using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;
using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Agilent.Vee.AddInSideAdapter
{
public class ICodeModelContractToViewAddInAdapter : Agilent.Vee.Extensibility.ICodeModel
{
	/// <summary>
	/// Wrapped contract; every property reads it and every event registers on it.
	/// </summary>
	private Agilent.Vee.Contract.ICodeModelContract m_contract;
	private ContractHandle m_handle;
	/// <summary>
	/// Local subscribers for GlobalVariableAdded; null means none, and that null state decides when
	/// the contract registration is made or dropped. The next three fields do the same for the
	/// other events.
	/// </summary>
	private System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_globalVariableAddedHandlers;
	private System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_globalVariableDeletedHandlers;
	private System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> m_libraryDeletedHandlers;
	private System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> m_libraryLoadedHandlers;
	public ICodeModelContractToViewAddInAdapter(Agilent.Vee.Contract.ICodeModelContract contract)
	{
		this.m_contract = contract;
		// ContractHandle takes a lifetime token on the contract so the host-side object stays
		// alive as long as this adapter does.
		this.m_handle = new ContractHandle(this.m_contract);
		// The static MethodInfo fields are set during type initialization, before any constructor
		// runs, so they are ready here. Each handler adapter is created once and kept, so the same
		// instance goes to the contract's Add and Remove calls for its event.
		this.GlobalVariableAdded_Handler = new Agilent.Vee.AddInSideAdapter.IVariableEventHandlerViewToContractAddInAdapter(this, s_GlobalVariableAddedEventAddFire);
		this.GlobalVariableDeleted_Handler = new Agilent.Vee.AddInSideAdapter.IVariableEventHandlerViewToContractAddInAdapter(this, s_GlobalVariableDeletedEventAddFire);
		this.LibraryDeleted_Handler = new Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerViewToContractAddInAdapter(this, s_LibraryDeletedEventAddFire);
		this.LibraryLoaded_Handler = new Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerViewToContractAddInAdapter(this, s_LibraryLoadedEventAddFire);
	}
	public System.Collections.Generic.IList<Agilent.Vee.Extensibility.IGlobalVariable> GlobalVariables
	{
		get
		{
			// Each read builds a new list wrapper over the contract's list; elements are converted
			// as they are accessed, contract to view on reads and view to contract on writes.
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Agilent.Vee.Contract.IGlobalVariableContract, Agilent.Vee.Extensibility.IGlobalVariable>(this.m_contract.GlobalVariables, Agilent.Vee.AddInSideAdapter.IGlobalVariableAddInAdapter.ContractToViewAdapter, Agilent.Vee.AddInSideAdapter.IGlobalVariableAddInAdapter.ViewToContractAdapter);
		}
	}
	public System.Collections.Generic.IList<Agilent.Vee.Extensibility.ILibrary> ImportedLibraries
	{
		get
		{
			// Same wrapping as GlobalVariables, applied to the imported libraries.
			return System.AddIn.Pipeline.CollectionAdapters.ToIList<Agilent.Vee.Contract.ILibraryContract, Agilent.Vee.Extensibility.ILibrary>(this.m_contract.ImportedLibraries, Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ContractToViewAdapter, Agilent.Vee.AddInSideAdapter.ILibraryAddInAdapter.ViewToContractAdapter);
		}
	}
	public Agilent.Vee.Extensibility.IUserFunctionLibrary LocalUserFunctionLibrary
	{
		get
		{
			return Agilent.Vee.AddInSideAdapter.IUserFunctionLibraryAddInAdapter.ContractToViewAdapter(this.m_contract.LocalUserFunctionLibrary);
		}
	}
	public Agilent.Vee.Extensibility.IMainUserObject Main
	{
		get
		{
			return Agilent.Vee.AddInSideAdapter.IMainUserObjectAddInAdapter.ContractToViewAdapter(this.m_contract.Main);
		}
	}
	public Agilent.Vee.Extensibility.IProject Project
	{
		get
		{
			return Agilent.Vee.AddInSideAdapter.IProjectAddInAdapter.ContractToViewAdapter(this.m_contract.Project);
		}
	}
	public event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> GlobalVariableAdded
	{
		add
		{
			// Registers with the contract only for the first local subscriber, so the host sees
			// one registration however many add-in handlers there are. Example: adding A registers
			// and stores A; adding B only combines, giving A+B.
			if (this.m_globalVariableAddedHandlers == null)
				this.m_contract.GlobalVariableAddedEventAdd(this.GlobalVariableAdded_Handler);
			this.m_globalVariableAddedHandlers += value;
		}
		remove
		{
			this.m_globalVariableAddedHandlers -= value;
			// Drops the contract registration only when the last handler is gone: removing A from
			// A+B leaves B and keeps the registration; removing B leaves null and unregisters.
			if (this.m_globalVariableAddedHandlers == null)
				this.m_contract.GlobalVariableAddedEventRemove(this.GlobalVariableAdded_Handler);
		}
	}
	/// <summary>
	/// Handler adapter handed to the contract for this event; created in the constructor.
	/// </summary>
	private Agilent.Vee.AddInSideAdapter.IVariableEventHandlerViewToContractAddInAdapter GlobalVariableAdded_Handler;
	/// <summary>
	/// Finds Fire_GlobalVariableAdded by name; the flags match it because it is an internal
	/// instance method. Renaming that method would leave this field null.
	/// </summary>
	private static System.Reflection.MethodInfo s_GlobalVariableAddedEventAddFire = typeof(Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter).GetMethod("Fire_GlobalVariableAdded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	/// <summary>
	/// Adds and removes directly on the same delegate field without touching the contract
	/// registration; Synchronized makes each accessor lock on the instance.
	/// </summary>
	private event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_GlobalVariableAdded
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			this.m_globalVariableAddedHandlers += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			this.m_globalVariableAddedHandlers -= value;
		}
	}
	/// <summary>
	/// Raises the local subscribers with this adapter as sender; does nothing when there are none.
	/// </summary>
	internal virtual void Fire_GlobalVariableAdded(Agilent.Vee.Extensibility.VariableEventArgs args)
	{
		if (this.m_globalVariableAddedHandlers != null)
		{
			this.m_globalVariableAddedHandlers(this, args);
		}
	}
	public event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> GlobalVariableDeleted
	{
		add
		{
			// Same first-subscriber registration as GlobalVariableAdded, on the deleted-variable
			// list.
			if (this.m_globalVariableDeletedHandlers == null)
				this.m_contract.GlobalVariableDeletedEventAdd(this.GlobalVariableDeleted_Handler);
			this.m_globalVariableDeletedHandlers += value;
		}
		remove
		{
			this.m_globalVariableDeletedHandlers -= value;
			// Unregisters from the contract once the deleted-variable list is empty again.
			if (this.m_globalVariableDeletedHandlers == null)
				this.m_contract.GlobalVariableDeletedEventRemove(this.GlobalVariableDeleted_Handler);
		}
	}
	private Agilent.Vee.AddInSideAdapter.IVariableEventHandlerViewToContractAddInAdapter GlobalVariableDeleted_Handler;
	private static System.Reflection.MethodInfo s_GlobalVariableDeletedEventAddFire = typeof(Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter).GetMethod("Fire_GlobalVariableDeleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	private event System.EventHandler<Agilent.Vee.Extensibility.VariableEventArgs> m_GlobalVariableDeleted
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			this.m_globalVariableDeletedHandlers += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			this.m_globalVariableDeletedHandlers -= value;
		}
	}
	internal virtual void Fire_GlobalVariableDeleted(Agilent.Vee.Extensibility.VariableEventArgs args)
	{
		if (this.m_globalVariableDeletedHandlers != null)
		{
			this.m_globalVariableDeletedHandlers(this, args);
		}
	}
	public event System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> LibraryDeleted
	{
		add
		{
			// Same first-subscriber and last-subscriber registration rule, for library deletion.
			if (this.m_libraryDeletedHandlers == null)
				this.m_contract.LibraryDeletedEventAdd(this.LibraryDeleted_Handler);
			this.m_libraryDeletedHandlers += value;
		}
		remove
		{
			this.m_libraryDeletedHandlers -= value;
			if (this.m_libraryDeletedHandlers == null)
				this.m_contract.LibraryDeletedEventRemove(this.LibraryDeleted_Handler);
		}
	}
	private Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerViewToContractAddInAdapter LibraryDeleted_Handler;
	private static System.Reflection.MethodInfo s_LibraryDeletedEventAddFire = typeof(Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter).GetMethod("Fire_LibraryDeleted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	private event System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> m_LibraryDeleted
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			this.m_libraryDeletedHandlers += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			this.m_libraryDeletedHandlers -= value;
		}
	}
	internal virtual void Fire_LibraryDeleted(Agilent.Vee.Extensibility.LibraryEventArgs args)
	{
		if (this.m_libraryDeletedHandlers != null)
		{
			this.m_libraryDeletedHandlers(this, args);
		}
	}
	public event System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> LibraryLoaded
	{
		add
		{
			// Same first-subscriber and last-subscriber registration rule, for library loading.
			if (this.m_libraryLoadedHandlers == null)
				this.m_contract.LibraryLoadedEventAdd(this.LibraryLoaded_Handler);
			this.m_libraryLoadedHandlers += value;
		}
		remove
		{
			this.m_libraryLoadedHandlers -= value;
			if (this.m_libraryLoadedHandlers == null)
				this.m_contract.LibraryLoadedEventRemove(this.LibraryLoaded_Handler);
		}
	}
	private Agilent.Vee.AddInSideAdapter.ILibraryEventHandlerViewToContractAddInAdapter LibraryLoaded_Handler;
	private static System.Reflection.MethodInfo s_LibraryLoadedEventAddFire = typeof(Agilent.Vee.AddInSideAdapter.ICodeModelContractToViewAddInAdapter).GetMethod("Fire_LibraryLoaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
	private event System.EventHandler<Agilent.Vee.Extensibility.LibraryEventArgs> m_LibraryLoaded
	{
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add
		{
			this.m_libraryLoadedHandlers += value;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove
		{
			this.m_libraryLoadedHandlers -= value;
		}
	}
	internal virtual void Fire_LibraryLoaded(Agilent.Vee.Extensibility.LibraryEventArgs args)
	{
		if (this.m_libraryLoadedHandlers != null)
		{
			this.m_libraryLoadedHandlers(this, args);
		}
	}
	/// <summary>
	/// Returns the wrapped contract; ICodeModelAddInAdapter.ViewToContractAdapter uses it to unwrap
	/// instead of wrapping again.
	/// </summary>
	internal Agilent.Vee.Contract.ICodeModelContract GetSourceContract()
	{
		return this.m_contract;
	}
}
}
