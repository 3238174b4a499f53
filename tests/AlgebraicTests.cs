/*
 * Runs xUnit facts over the functional helpers and small collections: option values and their
 * lookups, function combinators and memoization, sums cached over queues and stacks, a keyed
 * priority queue, pooled closures, index-tracking lists, lazy maps and small stacks. Each fact
 * builds its own instances and checks them only through their public calls. The priority-queue
 * self-check reports through the console, so its fact captures that output and judges it by the
 * printed text alone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Algebraic;
using Combinators;
using Data.Datatypes;
using InductiveTypes;
using UnityEngine;
using Xunit;

namespace Robo.Tests
{
    public class AlgebraicTests
    {
        [Fact]
        public void OptionValues()
        {
            // Map doubles 3 to 6, so the fallback 0 passed to @return is never used; on None,
            // @return hands back the fallback 7.
            Assert.Equal(6, Option<int>.Some(3).Map(x => x * 2).@return(0));
            Assert.Equal(7, Option<int>.None.@return(7));
            // FirstOrNone gives None on an empty array; with a predicate it picks the first
            // element that passes, so 5 rather than 4.
            Assert.False(new int[0].FirstOrNone().IsSome());
            Assert.Equal(4, new[] { 4, 5 }.FirstOrNone().@return(0));
            Assert.Equal(5, new[] { 4, 5 }.FirstOrNone(x => x > 4).@return(0));
            Assert.Equal(9, new int[0].FirstOr(9));

            var dict = new Dictionary<string, int> { { "a", 1 } };
            Assert.True(dict.FindOrNot("a").IsSome());
            Assert.False(dict.FindOrNot("b").IsSome());
            // KFind passes the found value to the first continuation, or calls the second when the
            // key is absent, and returns whichever result it produced.
            Assert.Equal("found 1", dict.KFind("a", v => "found " + v, _ => "missing"));
            Assert.Equal("missing", dict.KFind("b", v => "found " + v, _ => "missing"));
            string seen = null;
            // This overload takes a parameterless action for the missing case, and the captured
            // variable records which branch ran.
            dict.KFind("b", v => seen = "some", () => seen = "none");
            Assert.Equal("none", seen);

            // FilterMap keeps only the Some results: 1 gives 2, 2 maps to None and is dropped, and
            // 3 gives 6.
            Assert.Equal(new[] { 2, 6 }, new[] { 1, 2, 3 }.FilterMap(x => x == 2 ? Option<int>.None : Option<int>.Some(x * 2)));
            // A default QuickOption holds nothing, but one built from 0 holds a value, so zero
            // does not count as absent.
            Assert.False(default(QuickOption<int>).TryGetValue(out _));
            Assert.True(new QuickOption<int>(0).TryGetValue(out _));
            // A StringOption built from null holds nothing, and the out string comes back null.
            Assert.False(new StringOption(null).TryGetValue(out string none));
            Assert.Null(none);
        }

        [Fact]
        public void OptionMatchesTheRightSide()
        {
            // Option keeps None on the left of its sum and Some on the right.
            Option<string> some = "x";
            // A plain string converts implicitly to Some, and the Unsafe accessors read the stored
            // side directly.
            Assert.True(Option<string>.Unsafe.UnsafeIsSome(some));
            Assert.False(Option<string>.Unsafe.UnsafeIsSome(Option<string>.None));
            Assert.Equal("x", Option<string>.Unsafe.UnsafeGetObject(some));
            Assert.Equal(new[] { "x" }, some.ToEnumerable());
            Assert.Empty(Option<string>.None.ToEnumerable());
            Assert.Equal("x", some.ToSum().Match(s => s, _ => "none"));
            // Some(null) is still Some, and ContainsNull reports the null payload.
            Assert.True(Option<string>.Some(null).ContainsNull());
            // This @return overload takes a function of an ignored argument and runs it only for
            // None.
            Assert.Equal("fallback", Option<string>.None.@return(_ => "fallback"));
            bool ranNone = false;
            // Match on a Some value must leave the none branch unrun.
            some.Match(_ => { }, () => ranNone = true);
            Assert.False(ranNone);
        }

        [Fact]
        public void Combinators()
        {
            Func<int, int> inc = x => x + 1;
            Func<int, int, int> sub = (a, b) => a - b;
            // The expected 4 fixes the order of Compose: inc runs first, 1 + 1 = 2, and doubling
            // then gives 4.
            Assert.Equal(4, inc.Compose(x => x * 2)(1));
            // Curry splits sub into one-argument steps, 5 then 3 giving 5 - 3 = 2, and Uncurry
            // restores the two-argument form.
            Assert.Equal(2, sub.Curry()(5)(3));
            Assert.Equal(2, sub.Curry().Uncurry()(5, 3));
            // Exchange swaps the arguments, so (5, 3) computes 3 - 5 = -2.
            Assert.Equal(-2, sub.Exchange()(5, 3));
            Func<int, bool> even = x => x % 2 == 0;
            Assert.True(even.Not()(3));

            int calls = 0;
            // Memoize caches results by argument: the second square(3) comes from the cache, so
            // only 3 and 4 reach the counting function and calls ends at 2.
            Func<int, int> square = C.Memoize<int, int>(x => { calls++; return x * x; });
            Assert.Equal(9, square(3));
            Assert.Equal(9, square(3));
            Assert.Equal(16, square(4));
            Assert.Equal(2, calls);

            // Scan yields the running total after each element but not the seed: 0+1 = 1, 1+2 = 3,
            // 3+3 = 6; empty input yields nothing.
            Assert.Equal(new[] { 1, 3, 6 }, new[] { 1, 2, 3 }.Scan(0, (a, b) => a + b));
            Assert.Empty(new int[0].Scan(0, (a, b) => a + b));

            // TryPop, TryDequeue and TryGet return false on empty input and otherwise hand the
            // value out.
            var stack = new Stack<int>();
            Assert.False(stack.TryPop(out _));
            stack.Push(8);
            Assert.True(stack.TryPop(out int top) && top == 8);
            var queue = new Queue<int>(new[] { 5 });
            Assert.True(queue.TryDequeue(out int next) && next == 5);
            Assert.False(queue.TryDequeue(out _));
            int? nothing = null, something = 2;
            Assert.False(nothing.TryGet(out _));
            Assert.True(something.TryGet(out int value) && value == 2);
        }

        [Fact]
        public void CachedReductions()
        {
            // Items fold with integer addition, 2 + 5 = 7; dequeuing 2 leaves a reduction of 5,
            // which Peek also returns.
            var queue = new ReducedQueue<int, int>(x => x, GroupInstances.IntPlus);
            queue.Enqueue(2);
            queue.Enqueue(5);
            Assert.Equal(7, queue.Reduce());
            queue.Dequeue();
            Assert.Equal(5, queue.Reduce());
            Assert.Equal(5, queue.Peek());

            // The stack variant pops the last item added, so after 5 is popped Peek returns 2.
            var stack = new ReducedStack<int, int>(x => x, GroupInstances.IntPlus);
            stack.Enqueue(2);
            stack.Enqueue(5);
            stack.Pop();
            Assert.Equal(2, stack.Peek());

            // With vector addition, removing (1, 2, 3) from the total (2, 3, 4) must leave exactly
            // (1, 1, 1).
            var vectors = new ReducedQueue<Vector3, Vector3>(v => v, GroupInstances.Vec3Plus);
            vectors.Enqueue(new Vector3(1, 2, 3));
            vectors.Enqueue(new Vector3(1, 1, 1));
            vectors.Dequeue();
            Assert.Equal(new Vector3(1, 1, 1), vectors.Reduce());
        }

        [Fact]
        public void EmptyReductionsThrowAndKeepTheirCache()
        {
            // Dequeue on an empty queue throws InvalidOperationException; after Clear the
            // reduction is 0, the identity of integer addition.
            var queue = new ReducedQueue<int, int>(x => x, GroupInstances.IntPlus);
            Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
            queue.Enqueue(3);
            queue.Clear();
            Assert.True(queue.Empty());
            Assert.Equal(0, queue.Reduce());
        }

        [Fact]
        public void PriorityQueue()
        {
            // Set stores data under a key, and Peek returns false when empty or else reports the
            // smallest key by the given comparer.
            var pq = new Data.Datatypes.PriorityQueue<int, string>(Comparer<int>.Default);
            pq.Set(5, "five");
            pq.Set(1, "one");
            pq.Set(3, "three");
            Assert.True(pq.Peek(out int key, out string data));
            Assert.Equal((1, "one"), (key, data));

            // Setting key 3 again replaces its data without moving the minimum, and enumeration
            // yields (key, data) pairs.
            pq.Set(3, "THREE");
            pq.Peek(out key, out _);
            Assert.Equal(1, key);
            Assert.Contains((3, "THREE"), (IEnumerable<(int, string)>)pq);

            // Remove reports whether the key was present, so removing 1 a second time returns
            // false.
            Assert.True(pq.Remove(1));
            Assert.False(pq.Remove(1));
            pq.Peek(out key, out _);
            Assert.Equal(3, key);

            pq.Clear();
            Assert.False(pq.Peek(out _, out _));
        }

        [Fact]
        public void PriorityQueueKeepsOrderThroughRemovals()
        {
            var pq = new Data.Datatypes.PriorityQueue<int, int>(Comparer<int>.Default);
            // Nine keys go in out of order and two leave from different positions; draining by
            // peeking and removing the minimum must give the rest in ascending order, with 9 and 2
            // gone.
            foreach (int x in new[] { 9, 4, 7, 1, 8, 2, 6, 3, 5 })
                pq.Set(x, x);
            pq.Remove(9);
            pq.Remove(2);
            var popped = new List<int>();
            while (pq.Peek(out int key, out _))
            {
                popped.Add(key);
                pq.Remove(key);
            }
            Assert.Equal(new[] { 1, 3, 4, 5, 6, 7, 8 }, popped);
        }

        [Fact]
        public void PriorityQueueSelfCheckPasses()
        {
            // TestPriorityQueue.Test writes its verdict to the console, so the fact checks the
            // captured text for the pass line and for no failure.
            string output = TestSupport.CaptureConsole(TestPriorityQueue.Test);
            Assert.Contains("[PriorityQueue] passed.", output);
            Assert.DoesNotContain("failed", output);
        }

        [Fact]
        public void PooledClosures()
        {
            // Once disposed, the next Create of the same generic shape returns that same instance
            // bound to the new state and function: 10 + 5 = 15 first, then 1 * 5 = 5.
            var func = PooledFunc<int, int, int>.Create(10, (state, x) => state + x);
            Assert.Equal(15, func.lambda(5));
            func.Dispose();
            var again = PooledFunc<int, int, int>.Create(1, (state, x) => state * x);
            Assert.Same(func, again);
            Assert.Equal(5, again.lambda(5));
            again.Dispose();

            int seen = 0;
            // Each using block disposes its pooled closure after the lambda has run; the stored
            // state arrives as the lambda's first argument.
            using (var action = PooledAction<int, int>.Create(2, (state, x) => seen = state + x))
                action.lambda(3);
            Assert.Equal(5, seen);
            using (var producer = PooledFunc<string, string>.Create("s", state => state + "!"))
                Assert.Equal("s!", producer.lambda());
            using (var call = PooledAction<int>.Create(4, state => seen = state))
                call.lambda();
            Assert.Equal(4, seen);

            // LambdaTest.Init is called here without any checks on its result, so this fact fails
            // only if it throws.
            LambdaTest.Init();
        }

        [Fact]
        public void IndexedLists()
        {
            // Both list types run the same edits, so IndexOf must stay right through inserts,
            // removals, overwrites and duplicate values.
            var lists = new IList<string>[] { new QuickIndexList<string>(), new QuickIndexListOld<string>() };
            foreach (IList<string> list in lists)
            {
                list.Add("a");
                list.Add("b");
                // Inserting z at 0 moves a to index 1, and removing z moves it back to 0.
                list.Insert(0, "z");
                Assert.Equal(1, list.IndexOf("a"));
                list.Remove("z");
                Assert.Equal(0, list.IndexOf("a"));
                list.RemoveAt(0);
                Assert.Equal(0, list.IndexOf("b"));
                Assert.False(list.Contains("a"));
                // Overwriting index 0 replaces b with c, so b is no longer found; null is reported
                // as -1.
                list[0] = "c";
                Assert.Equal(-1, list.IndexOf("b"));
                Assert.Equal(0, list.IndexOf("c"));
                Assert.Equal(-1, list.IndexOf(null));
                list[0] = "d";
                list.Add("e");
                list.Add("d");
                list.Add("e");
                // From [d, e, d, e], RemoveAt(0) leaves [e, d, e], and Remove("e") drops only the
                // first e, leaving [d, e].
                list.RemoveAt(0);
                Assert.True(list.Contains("d"));
                list.Remove("e");
                Assert.Equal(new[] { "d", "e" }, list);
                Assert.Equal(1, list.IndexOf("e"));
                list.Add("d");
                // Overwriting the first d with f leaves [f, e, d], so IndexOf must find the
                // remaining copy at 2.
                list[0] = "f";
                Assert.Equal(2, list.IndexOf("d"));
                list.Clear();
                Assert.False(list.Contains("c"));
            }
            var quick = new QuickIndexList<string>();
            // AddRange appends in order on both types.
            quick.AddRange(new[] { "x", "y" });
            Assert.Equal(1, quick.IndexOf("y"));
            var old = new QuickIndexListOld<string>();
            old.AddRange(new[] { "x", "y" });
            Assert.Equal(1, old.IndexOf("y"));
        }

        [Fact]
        public void LazyMaps()
        {
            int calls = 0;
            // The factory runs only for a missing key: map[1] is built once and then cached, and
            // map[2] is assigned directly, so calls stays at 1.
            var map = new LazyMap<int, string>(k => { calls++; return "v" + k; });
            Assert.Equal("v1", map[1]);
            Assert.Equal("v1", map[1]);
            map[2] = "set";
            Assert.Equal("set", map[2]);
            Assert.Equal(1, calls);

            var concurrent = new ConcurrentDictionary<string, int>();
            // GetOrAdd keeps the first stored value, so the second call returns 3 and its
            // factory's 4 is discarded.
            Assert.Equal(3, concurrent.GetOrAdd("k", () => 3));
            Assert.Equal(3, concurrent.GetOrAdd("k", () => 4));
        }

        [Fact]
        public void SmallStacks()
        {
            // Each key has its own stack: a holds two entries and Pop returns the latest, 2; a
            // missing key pops and counts as 0.
            var keyed = new KeyedStack<string, int>();
            keyed.Push("a", 1);
            keyed.Push("a", 2);
            keyed.Push("b", 3);
            Assert.Equal(2, keyed.GetCount("a"));
            Assert.Equal(2, keyed.Pop("a"));
            Assert.Equal(0, keyed.Pop("missing"));
            Assert.Equal(0, keyed.GetCount("missing"));

            // After ShiftLeft, Peek pairs 1 with 2; one ShiftRight puts two items back on left,
            // and a second finds nothing to move and returns false.
            var two = new TwoStack<int>();
            two.left.Push(1);
            two.left.Push(2);
            Assert.True(two.ShiftLeft());
            Assert.Equal(Tuple.Create(1, 2), two.Peek());
            Assert.True(two.ShiftRight());
            Assert.Equal(2, two.left.Count);
            Assert.False(two.ShiftRight());
        }
    }
}
