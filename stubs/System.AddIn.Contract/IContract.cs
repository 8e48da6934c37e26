// Stand-in for the .NET Framework's System.AddIn.Contract assembly, which Mono does not ship.
// It is never referenced at compile time: it is copied beside what runs, and Mono binds the
// framework reference to it by name. Namespaces, declaring interfaces and signatures are the
// framework's; only the members that the pipeline calls are here.
using System;

namespace System.AddIn.Contract
{
    /// <summary>
    /// The base of every contract that crosses an isolation boundary.
    /// </summary>
    public interface IContract
    {
        /// <summary>
        /// Unlike the framework's IContract, this has no RemoteEquals, RemoteToString or
        /// GetRemoteHashCode.
        /// </summary>
        IContract QueryContract(string contractIdentifier);
        int AcquireLifetimeToken();
        void RevokeLifetimeToken(int token);
    }

    /// <summary>
    /// A window handle that crosses an isolation boundary (WPF interop; nothing calls it here).
    /// </summary>
    public interface INativeHandleContract : IContract
    {
    }

    /// <summary>
    /// A list whose items are contracts.
    /// </summary>
    public interface IListContract<T> : IContract
    {
        void Add(T item);
        void Clear();
        bool Contains(T item);
        int GetCount();
        bool GetIsReadOnly();
        T GetItem(int index);
        int IndexOf(T item);
        void Insert(int index, T item);
        bool Remove(T item);
        void RemoveAt(int index);
        void SetItem(int index, T item);
    }
}
