/*
 * Wraps an EvoTerminal view as a terminal contract, forwarding name, required data type and value
 * to the view's properties. Its static pair converts in both directions using only this class:
 * ViewToContractAdapter makes a fresh wrapper, and ContractToViewAdapter unwraps one.
 */
using System;
using System.AddIn.Pipeline;

using Agilent.Vee.Contract;
using Agilent.Vee.Extensibility;

namespace Agilent.Vee.AddInSideAdapter
{
    public class EvoTerminalViewToContractAddInAdapter : ContractBase, IEvoTerminalContract
    {
        private Agilent.Vee.Extensibility.EvoTerminal m_view;

        public EvoTerminalViewToContractAddInAdapter(EvoTerminal terminal)
        {
            m_view = terminal;
        }

        public string GetName()
        {
            return m_view.Name;
        }

        public void SetName(string name)
        {
            m_view.Name = name;
        }

        public void SetRequiredDataType(Type type)
        {
            m_view.RequiredDataType = type;
        }

        public Type GetRequireDDatatype()
        {
            return m_view.RequiredDataType;
        }

        public void SetValue(object value)
        {
            m_view.Value = value;
        }

        public object GetValue()
        {
            return m_view.Value;
        }


        /// <summary>
        /// There is no unwrapping check here, so each call makes a new adapter even for the same
        /// terminal.
        /// </summary>
        public static IEvoTerminalContract ViewToContractAdapter(Agilent.Vee.Extensibility.EvoTerminal terminal)
        {
            return new EvoTerminalViewToContractAddInAdapter(terminal);
        }

        public static Agilent.Vee.Extensibility.EvoTerminal ContractToViewAdapter(IEvoTerminalContract contract)
        {
            // Works only when the contract is this local adapter; any other contract type, such as
            // a proxy from another app domain, makes the cast throw InvalidCastException.
            return ((EvoTerminalViewToContractAddInAdapter)contract).m_view;
        }

    }
}
