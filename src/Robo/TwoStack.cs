/*
 * Pair of stacks: ShiftLeft pops from left onto right and ShiftRight does the reverse. Each
 * returns false when its source is empty.
 */
using Algebraic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Robo {
	public class TwoStack<T> {
		public Stack<T> left {
			get { return m_Left; }
		}

		public Stack<T> right {
			get { return m_Right; }
		}

		public Tuple<T, T> Peek() {
			// Stack.Peek throws if either stack is empty.
			return Tuple.Create<T, T>(m_Left.Peek(), m_Right.Peek());
		}

		public bool ShiftLeft() {
			if (m_Left.Any()) {
				m_Right.Push(m_Left.Pop());
				return true;
			}

			return false;
		}

		public bool ShiftRight() {
			if (m_Right.Any()) {
				m_Left.Push(m_Right.Pop());
				return true;
			}

			return false;
		}
		
		private Stack<T> m_Left = new Stack<T>();
		private Stack<T> m_Right = new Stack<T>();
	}
}
