// Stand-in for the .NET Framework's System.AddIn assembly, which Mono does not ship.
// It is never referenced at compile time: it is copied beside what runs, and Mono binds the
// framework reference to it by name. Namespaces, declaring types and signatures are the
// framework's; only the members that the pipeline calls are here.
using System;
using System.AddIn.Contract;
using System.Collections.Generic;
using System.Runtime.Remoting;

namespace System.AddIn.Pipeline
{
    /// <summary>
    /// Marks the adapter class that a host activates with an add-in's object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddInAdapterAttribute : Attribute
    {
    }

    /// <summary>
    /// The base of a contract's implementation: it crosses AppDomains by reference and lives
    /// while the lifetime tokens it handed out are held.
    /// </summary>
    public class ContractBase : MarshalByRefObject, IContract
    {
        private readonly List<int> m_lifetimeTokens = new List<int>();
        private int m_lastToken;

        /// <summary>
        /// Answers this object when it implements the contract named by its assembly-qualified name.
        /// </summary>
        public virtual IContract QueryContract(string contractIdentifier)
        {
            if (contractIdentifier == null)
            {
                throw new ArgumentNullException("contractIdentifier");
            }
            foreach (Type contract in GetType().GetInterfaces())
            {
                if (contract.AssemblyQualifiedName == contractIdentifier)
                {
                    return this;
                }
            }
            return null;
        }

        public int AcquireLifetimeToken()
        {
            lock (m_lifetimeTokens)
            {
                m_lifetimeTokens.Add(++m_lastToken);
                return m_lastToken;
            }
        }

        public void RevokeLifetimeToken(int token)
        {
            lock (m_lifetimeTokens)
            {
                if (!m_lifetimeTokens.Remove(token))
                {
                    throw new InvalidOperationException("The lifetime token was not handed out by this contract.");
                }
                if (m_lifetimeTokens.Count > 0)
                {
                    return;
                }
            }
            OnFinalRevoke();
        }

        /// <summary>
        /// Called when the last lifetime token is revoked: the object leaves remoting.
        /// </summary>
        protected virtual void OnFinalRevoke()
        {
            RemotingServices.Disconnect(this);
        }

        /// <summary>
        /// The lifetime tokens, not a remoting lease, keep a contract alive.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    /// <summary>
    /// Holds a lifetime token of the contract it wraps, and gives it back when disposed.
    /// </summary>
    public class ContractHandle : IDisposable
    {
        private IContract m_contract;
        private readonly int m_token;

        public ContractHandle(IContract contract)
        {
            if (contract == null)
            {
                throw new ArgumentNullException("contract");
            }
            m_contract = contract;
            m_token = contract.AcquireLifetimeToken();
        }

        public void Dispose()
        {
            if (m_contract != null)
            {
                m_contract.RevokeLifetimeToken(m_token);
                m_contract = null;
            }
        }
    }
}
