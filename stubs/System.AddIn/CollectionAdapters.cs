// Stand-in for the .NET Framework's System.AddIn assembly (see ContractBase.cs).
using System;
using System.AddIn.Contract;
using System.Collections;
using System.Collections.Generic;

namespace System.AddIn.Pipeline
{
    /// <summary>
    /// Adapts a list contract to a list of views and back, converting each item.
    /// </summary>
    public static class CollectionAdapters
    {
        public static IList<TView> ToIList<TContract, TView>(IListContract<TContract> collection,
            Converter<TContract, TView> contractViewAdapter, Converter<TView, TContract> viewContractAdapter)
        {
            return collection == null ? null : new ContractList<TContract, TView>(collection, contractViewAdapter, viewContractAdapter);
        }

        public static IListContract<TContract> ToIListContract<TView, TContract>(IList<TView> collection,
            Converter<TView, TContract> viewContractAdapter, Converter<TContract, TView> contractViewAdapter)
        {
            return collection == null ? null : new ListContract<TView, TContract>(collection, viewContractAdapter, contractViewAdapter);
        }

        // A list contract seen as a list of views.
        private class ContractList<TContract, TView> : IList<TView>
        {
            private readonly IListContract<TContract> m_contract;
            private readonly ContractHandle m_handle;
            private readonly Converter<TContract, TView> m_toView;
            private readonly Converter<TView, TContract> m_toContract;

            public ContractList(IListContract<TContract> contract, Converter<TContract, TView> toView, Converter<TView, TContract> toContract)
            {
                m_contract = contract;
                m_handle = new ContractHandle(contract);
                m_toView = toView;
                m_toContract = toContract;
            }

            public TView this[int index]
            {
                get { return m_toView(m_contract.GetItem(index)); }
                set { m_contract.SetItem(index, m_toContract(value)); }
            }
            public int Count { get { return m_contract.GetCount(); } }
            public bool IsReadOnly { get { return m_contract.GetIsReadOnly(); } }
            public void Add(TView item) { m_contract.Add(m_toContract(item)); }
            public void Clear() { m_contract.Clear(); }
            public bool Contains(TView item) { return m_contract.Contains(m_toContract(item)); }
            public int IndexOf(TView item) { return m_contract.IndexOf(m_toContract(item)); }
            public void Insert(int index, TView item) { m_contract.Insert(index, m_toContract(item)); }
            public bool Remove(TView item) { return m_contract.Remove(m_toContract(item)); }
            public void RemoveAt(int index) { m_contract.RemoveAt(index); }

            public void CopyTo(TView[] array, int arrayIndex)
            {
                foreach (TView item in this)
                {
                    array[arrayIndex++] = item;
                }
            }

            public IEnumerator<TView> GetEnumerator()
            {
                int count = m_contract.GetCount();
                for (int i = 0; i < count; i++)
                {
                    yield return m_toView(m_contract.GetItem(i));
                }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        // A list of views handed across the boundary as a list contract.
        private class ListContract<TView, TContract> : ContractBase, IListContract<TContract>
        {
            private readonly IList<TView> m_list;
            private readonly Converter<TView, TContract> m_toContract;
            private readonly Converter<TContract, TView> m_toView;

            public ListContract(IList<TView> list, Converter<TView, TContract> toContract, Converter<TContract, TView> toView)
            {
                m_list = list;
                m_toContract = toContract;
                m_toView = toView;
            }

            public void Add(TContract item) { m_list.Add(m_toView(item)); }
            public void Clear() { m_list.Clear(); }
            public bool Contains(TContract item) { return m_list.Contains(m_toView(item)); }
            public int GetCount() { return m_list.Count; }
            public bool GetIsReadOnly() { return m_list.IsReadOnly; }
            public TContract GetItem(int index) { return m_toContract(m_list[index]); }
            public int IndexOf(TContract item) { return m_list.IndexOf(m_toView(item)); }
            public void Insert(int index, TContract item) { m_list.Insert(index, m_toView(item)); }
            public bool Remove(TContract item) { return m_list.Remove(m_toView(item)); }
            public void RemoveAt(int index) { m_list.RemoveAt(index); }
            public void SetItem(int index, TContract item) { m_list[index] = m_toView(item); }
        }
    }
}
