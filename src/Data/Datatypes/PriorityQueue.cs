/*
 * A keyed min-priority queue backed by a binary heap stored in a list, plus a dictionary from each
 * key to its current slot. Set appends a new key and sifts it upward, or replaces the data of an
 * existing key in place. Remove swaps the key with the last slot, drops that slot and re-sifts the
 * moved node. Every Swap, Append and PopLast updates the list and the index map together. A
 * randomized test mirrors queue operations in a sorted dictionary and checks that Peek returns the
 * smallest key after each step.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using BeauPools;
using Algebraic;

using static  Combinators.C;

namespace Data.Datatypes
{
	public class PriorityQueue<Key, Data> : IEnumerable<(Key, Data)>
	{
		private Heap heap;

		public PriorityQueue(IComparer<Key> inComparer) {
			heap = new Heap(inComparer);
		}
		
		private int LeftChild(int parent) =>  2 * parent + 1;
		
		private int RightChild(int parent) => 2 * parent + 2;
		
		/// <summary>
		/// Children of slot 1 are slots 3 and 4. (4 - 1) &gt;&gt; 1 and (3 - 1) &gt;&gt; 1 both
		/// give back 1.
		/// </summary>
		private int Parent(int child) => (child - 1) >> 1;
		
		private bool IsRoot(int index) => index == 0;
		
		/// <summary>
		/// Moves the node up while it is strictly less than its parent, so equal keys stop it. The
		/// return value tells Remove whether an upward move happened.
		/// </summary>
		private bool TrickleUp(int src) {
			int curr = src;
			int par = Parent(curr);
			
			bool updated = false;
			
			while (!IsRoot(curr) && heap.LessThan(curr, par)) {
				heap.Swap(curr, par);
				curr = par;
				par = Parent(curr);
				updated = true;
			}
			
			return updated;
		}
		
		private void TrickleDown(int src) {
			int curr = src;
			while (true) {
				int left = LeftChild(curr);
				if (left >= heap.Count())
					break;
				
				int right = RightChild(curr);
				
				// Picks the smaller child. On a tie the left child wins.
				int child = right < heap.Count() && heap.LessThan(right, left)
					? right : left;
				
				if(!heap.LessThan(child, curr))
					break;
				
				heap.Swap(curr, child);
				curr = child;
			}
		}

		/// <summary>
		/// Walks the tree depth-first with an explicit stack of indices. It fails as soon as any
		/// child compares less than its parent.
		/// </summary>
		private bool TestOrdering() {
			using (PooledList<int> ixs = PooledList<int>.Create()) {
				if (heap.Count() == 0) 
					return true;

				ixs.Add(0);
				while (ixs.Any()) {
					int ix = ixs[ixs.Count - 1];
					ixs.RemoveAt(ixs.Count - 1);
					
					int left = LeftChild(ix);
					int right = RightChild(ix);

					if (left < heap.Count()) {
						ixs.Add(left);
						if (heap.LessThan(left, ix))
							return false;
	
						if (right < heap.Count()) {
							ixs.Add(right);
							if (heap.LessThan(right, ix))
								return false;
						}
					}
				}

				return true;
			}
		}

		public void Set(Key key, Data data)  {
			int ix;

			// The key is the priority, so replacing only the data leaves the heap order intact and
			// needs no sifting.
			if (heap.GetIndex(key, out ix)) 
				heap.Update(ix, data);
			else {
				Node node = new Node(key, data);
				heap.Append(node);
				TrickleUp(heap.Count() - 1);
			}
		}

		public bool Peek(out Key key, out Data data) {
			Node node;
			
			// The minimum under the comparer always sits in slot 0.
			if(heap.Peek(out node)) {
				key = node.key;
				data = node.data;
				return true;
			} else {
				key = default;
				data = default;
				return false;
			}
		}

		public bool Remove(Key key) {
			int ix;

			// Removing the last slot swaps it with itself. After the pop, ix equals Count and the
			// re-sift is skipped.
			if(heap.GetIndex(key, out ix)) {
				//remove element by swapping it with the last elm
				heap.Swap(ix, heap.Count() - 1);
				heap.PopLast();
				if (ix < heap.Count())
					if(!TrickleUp(ix))
						TrickleDown(ix);
				return true;
			}
			return false;
		}

		public void Clear() {
			heap.Clear();
		}

		/// <summary>
		/// Yields the pairs in list order, not in priority order.
		/// </summary>
		IEnumerator<(Key, Data)> IEnumerable<(Key, Data)>.GetEnumerator()
		{
			return heap
				.Select(a => (a.key, a.data))
				.GetEnumerator();
		}

		/// <summary>
		/// Yields boxed Node values rather than tuples.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return heap.GetEnumerator();
		}

		/// <summary>
		/// A Node in the heap.
		/// </summary>
		private struct Node {
			public Key key;
			public Data data;

			public Node(Key key, Data data) {
				this.key = key;
				this.data = data;
			}
		}

		private class Heap : IEnumerable<Node>
		{
			private IComparer<Key> comparer;
			private List<Node> tree;
			/// <summary>
			/// Maps each key to its slot in tree, so keys must be unique. Set avoids duplicates by
			/// checking GetIndex first.
			/// </summary>
			private Dictionary<Key, int> indices;

 			public Heap(IComparer<Key> comparer) {
				this.comparer = comparer;
				this.tree = new List<Node>();
				this.indices = new Dictionary<Key, int>();
			}

			public bool LessThan(int a, int b) {
				Key aKey = tree[a].key;
				Key bKey = tree[b].key;

				return comparer.Compare(aKey, bKey) < 0;
			}

			public void Swap(int a, int b) {
				Node aVal = tree[a];
				Node bVal = tree[b];

				// When a == b, both writes store a, so a self-swap leaves the map correct.
				indices[aVal.key] = b;
				indices[bVal.key] = a;

				tree[a] = bVal;
				tree[b] = aVal;
			}

			public void Append(Node node) {
				tree.Add(node);
				indices[node.key] = tree.Count - 1;
			}

			public void PopLast() {
				// The index entry is removed before the node, while the last slot can still be
				// read.
				indices.Remove(tree[tree.Count - 1].key);
				tree.RemoveAt(tree.Count - 1);
			}

			/// Size
			public int Count() {
				return tree.Count;
			}

			/// Peeking
			public bool Peek(out Node node) {
				if(tree.Count > 0) {
					node = tree[0];
					return true;
				}
				node = default;
				return false;
			}

			public bool GetIndex(Key key, out int index) {
				return indices.TryGetValue(key, out index);
			}

			public void Update(int index, Data data) {
				// Node is a struct and the list indexer returns a copy, so the copy is changed and
				// written back.
				Node node = tree[index];
				node.data = data;
				tree[index] = node;
			}

			public void Clear() {
				tree.Clear();
				indices.Clear();
			}

			public IEnumerator<Node> GetEnumerator()
			{
				return tree.GetEnumerator();
			}

			System.Collections.IEnumerator IEnumerable.GetEnumerator()
			{
				return tree.GetEnumerator();
			}
		}

	}

	public static class TestPriorityQueue {
		private class IntComparer : IComparer<int> {
			public int Compare(int x, int y) {
				return x - y;
			}
		}

		public static void Test() {
			System.Random rand = new System.Random();
			PriorityQueue<int, int> pq = new PriorityQueue<int, int>(new IntComparer());
			SortedDictionary<int, Unit> capture = new SortedDictionary<int, Unit>();

			// In each step, three cases in four add a key and one removes a random recorded key.
			// Peek is then compared with the sorted mirror.
			for(int i = 0; i < 100; ++i) {
				switch (rand.Next() % 4) {
					case 0:
					case 1:
					case 2: {
						//add
						int x = rand.Next() % 1000 + 1000;
						pq.Set(x, x);
						capture[x] = default(Unit);
						break;
					}
					case 3: {
						if(capture.Count > 0) {
							int index = rand.Next() % capture.Count;
							int key = capture.Keys.Skip(index).First();
							capture.Remove(key);
							pq.Remove(key);
						}
						break;
					}
				}

				//Test the prority queue: Peek gives the smallest recorded key, or nothing when empty
				bool found = pq.Peek(out int resKey, out int resVal);
				if (found != (capture.Count > 0) || (found && resKey != capture.Keys.First())) {
					Debug.LogError(string.Format("[PriorityQueue] failed at step {0}: Peek gave {1}, expected {2}.", i, found ? resKey.ToString() : "nothing", capture.Count > 0 ? capture.Keys.First().ToString() : "nothing"));
					return;
				}
			}
			HashSet<int> contents = new HashSet<int>(capture.Keys);
			// Compares the keys as sets, so heap order in the list does not matter.
			if (!contents.SetEquals(pq.Select(pair => pair.Item1))) {
				Debug.LogError("[PriorityQueue] failed: the queue's keys differ from the recorded keys.");
				return;
			}
			Debug.Log("[PriorityQueue] passed.");
		}
	}
}
