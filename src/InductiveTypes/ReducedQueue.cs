/** A reduced queue is a Queue that has cached reductions of ordered dequeue
 * events of type PosT to the same state-space as that of the Queue. For example,
 * a ReducedQueue of events on the set S =  (S, +, -, 0) can cache the reduction
 * of events in the form of a sum, and return the current sum any time the reduced queue 
 * is queried with no (dequeue) side-effects. 
 * 
 * This structure can also be used to hide certain capabilities. For example, an
 * AI may have knowledge of only the number of cards in your deck, but not the cards
 * themselves. 
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static Combinators.C;
using BeauPools;
using Algebraic;

namespace InductiveTypes  
{
	/// <summary>
	/// Keeps m_CachedReduction equal to the group product of m_Action over all queued items, so
	/// Reduce costs O(1). Inverse must undo Product for dequeues to stay correct.
	/// </summary>
	public class ReducedQueue<PosT, NegT>
	{
		private Queue<PosT> m_Queue;
		private Func<PosT, NegT> m_Action;
		private Group<NegT> m_Lift;
		private NegT m_CachedReduction;

		public NegT Reduce() {
			return m_CachedReduction;
		}

		public ReducedQueue(Func<PosT, NegT> action, Group<NegT> lift) {
			m_Queue = new Queue<PosT>();
			this.m_Action = action;
			this.m_Lift = lift;
			this.m_CachedReduction = lift.Identity;
		}

		public PosT Peek() {
			return m_Queue.Peek();
		}


		public void Dequeue() {
			// An empty queue throws in Dequeue before the cache changes. With IntPlus and items 2
			// and 5 the cache is 7; dequeuing 2 gives 7 + -2 = 5.
			m_CachedReduction = m_Lift.Product.Invoke(m_CachedReduction, m_Lift.Inverse.Invoke(m_Action(m_Queue.Dequeue())));

		}

		public void Enqueue(PosT x) {
			// The new item goes on the left of Product while Dequeue removes on the right. With a
			// non-commutative group this order matters.
			m_CachedReduction = m_Lift.Product.Invoke(m_Action(x), m_CachedReduction);
			m_Queue.Enqueue(x);
		}

		public void Clear() {
			m_Queue.Clear();
			m_CachedReduction = m_Lift.Identity;
		}

		public bool Empty() {
			return m_Queue.Count == 0;
		}

	}

	public class ReducedStack<PosT, NegT> {
		private Stack<PosT> m_Stack;
		private Func<PosT, NegT> m_Action;
		private Group<NegT> m_Lift;
		private NegT m_CachedReduction;

		public ReducedStack(Func<PosT, NegT> action, Group<NegT> lift) {
			m_Stack = new Stack<PosT>();
			m_Action = action;
			m_Lift = lift;
			m_CachedReduction = lift.Identity;
		}

		public PosT Peek() {
			return m_Stack.Peek();
		}

		public void Pop() {
			// An empty stack throws in Pop before the cache changes, so the cache stays
			// consistent.
			m_CachedReduction = m_Lift.Product.Invoke(m_CachedReduction, m_Lift.Inverse.Invoke(m_Action(m_Stack.Pop())));
		}

		public void Enqueue(PosT x) {
			m_CachedReduction = m_Lift.Product.Invoke(m_CachedReduction, m_Action(x));
			m_Stack.Push(x);
		}

		public void Clear() {
			m_Stack.Clear();
			m_CachedReduction = m_Lift.Identity;
		}

		public bool Empty() {
			return m_Stack.Count == 0;
		}
	}
}
