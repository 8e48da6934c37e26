/*
 * Converts property-changed event arguments between contract and view form. Each direction first
 * checks whether the object is already an adapter for the opposite direction. If it is, the
 * wrapped object is returned, so passing arguments across and back yields the original instead of
 * a wrapper around a wrapper.
 */
using Agilent.Vee.Contract;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;

namespace Agilent.Vee.AddInSideAdapter
{
public class PropertyChangedEventArgsAddInAdapter
{
	internal static System.ComponentModel.PropertyChangedEventArgs ContractToViewAdapter(Agilent.Vee.Contract.IPropertyChangedEventArgsContract contract)
	{
		// Unwrapping applies only to objects in this AppDomain; a remote proxy always gets a new
		// contract-to-view adapter.
		if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(contract) && contract.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsViewToContractAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsViewToContractAddInAdapter)contract).GetSourceView();
		return new Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsContractToViewAddInAdapter(contract);
	}

	internal static Agilent.Vee.Contract.IPropertyChangedEventArgsContract ViewToContractAdapter(System.ComponentModel.PropertyChangedEventArgs view)
	{
		if (view.GetType().Equals(typeof(Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsContractToViewAddInAdapter)))
			return ((Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsContractToViewAddInAdapter)view).GetSourceContract();
		return new Agilent.Vee.AddInSideAdapter.PropertyChangedEventArgsViewToContractAddInAdapter(view);
	}
}
}
