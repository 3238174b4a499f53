/*
 * A dictionary of stacks, one per key, with each key's stack created on its first push. Pop and
 * GetCount accept unseen keys, returning default(ValueT) and 0.
 */
using System.Collections.Generic;

namespace Robo {
    public class KeyedStack<KeyT, ValueT> {
        private Dictionary<KeyT, Stack<ValueT>> m_Cache = new Dictionary<KeyT, Stack<ValueT>>();

        public void Push(KeyT inKey, ValueT inValue) {
            Stack<ValueT> stack;
            if (!m_Cache.TryGetValue(inKey, out stack)) {
                stack = new Stack<ValueT>();
                m_Cache.Add(inKey, stack);
            }
            stack.Push(inValue);
        }

        public ValueT Pop(KeyT inKey) {
            Stack<ValueT> stack;
            // A missing key and an emptied stack both yield default(ValueT), which a caller cannot
            // tell apart from a pushed default value.
            if (m_Cache.TryGetValue(inKey, out stack) && stack.Count > 0) {
                return stack.Pop();
            }
            return default(ValueT);
        }

        public int GetCount(KeyT inKey) {
            Stack<ValueT> stack;
            if (m_Cache.TryGetValue(inKey, out stack)) {
                return stack.Count;
            }
            return 0;
        }
    }
}
