// Stand-in for the BeauPools object pools: pooled lists and dynamic pools of reusable instances.
using System;
using System.Collections.Generic;

namespace BeauPools
{
    /// <summary>
    /// A list taken from a shared pool; Dispose clears it and gives it back.
    /// </summary>
    public class PooledList<T> : List<T>, IDisposable
    {
        private static readonly Stack<PooledList<T>> s_Free = new Stack<PooledList<T>>();

        public static PooledList<T> Create()
        {
            return s_Free.Count > 0 ? s_Free.Pop() : new PooledList<T>();
        }

        public void Dispose()
        {
            Clear();
            s_Free.Push(this);
        }
    }

    public interface IPool<T>
    {
        T Alloc();
        void Free(T inElement);
    }

    /// <summary>
    /// Hands out a free instance, or constructs one when none is free.
    /// </summary>
    public class DynamicPool<T> : IPool<T>
    {
        private readonly Stack<T> m_Free = new Stack<T>();
        private readonly Func<T> m_Constructor;

        public DynamicPool(int inCapacity, Func<T> inConstructor, bool inbPrewarm)
        {
            m_Constructor = inConstructor;
            if (inbPrewarm)
            {
                for (int i = 0; i < inCapacity; ++i)
                    m_Free.Push(inConstructor());
            }
        }

        public T Alloc()
        {
            return m_Free.Count > 0 ? m_Free.Pop() : m_Constructor();
        }

        public void Free(T inElement)
        {
            m_Free.Push(inElement);
        }
    }

    public static class Pool
    {
        public static Func<T> DefaultConstructor<T>() where T : new()
        {
            return () => new T();
        }
    }
}
