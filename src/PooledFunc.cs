/*
 * Pairs a delegate with a state value in a pooled object, so a caller gets a delegate that reads
 * that state and can then return the object to a pool. Four classes cover a func with or without
 * an argument and an action with or without one, and all follow the same cycle. Create takes an
 * instance from the pool and sets the state and function, lambda invokes them, and Dispose clears
 * both and frees the instance.
 */
using System;
using UnityEngine;
using BeauPools;

public class PooledFunc<A, B, S> : IPooledFunc<A, B>, IDisposable {
    private const int POOL_SIZE = 8;
    /// <summary>
    /// Static fields of a generic class exist per closed type, so each combination of type
    /// arguments gets its own pool, built with POOL_SIZE.
    /// </summary>
    static PooledFunc() {
        s_ObjectPool = new DynamicPool<PooledFunc<A, B, S>> (POOL_SIZE, Pool.DefaultConstructor<PooledFunc<A, B, S>>(), true);
    }

    static IPool<PooledFunc<A, B, S>> s_ObjectPool;
    S state;
    Func<S, A, B> innerFunc;

    public static IPooledFunc<A, B> Create(S inState, Func<S, A, B> inFunction) {
        PooledFunc<A, B, S> func = s_ObjectPool.Alloc();
        func.state = inState;
        func.innerFunc = inFunction;
        return func;
    }

    /// <summary>
    /// Clearing state and innerFunc before freeing stops the pooled instance from keeping them
    /// alive. Calling lambda before the instance is handed out again finds innerFunc null and
    /// throws.
    /// </summary>
    public void Dispose() {
        state = default(S);
        innerFunc = null;
        s_ObjectPool.Free(this);
    }

    public Func<A, B> lambda { get; private set;}

    /// <summary>
    /// The delegate to Call is made once per instance and survives Dispose, so a reused instance
    /// hands out the same delegate, which acts on whatever state the latest Create set.
    /// </summary>
    public PooledFunc() {
        lambda = Call;
    }

    private B Call(A a) {
        return innerFunc(state, a);
    }
}

/// <summary>
/// Same cycle as above, but lambda is a Func&lt;A&gt; that passes only the state.
/// </summary>
public class PooledFunc<A, S> : IPooledFunc<A>, IDisposable {
    private const int POOL_SIZE = 8;
    static PooledFunc() {
        s_ObjectPool = new DynamicPool<PooledFunc<A, S>> (POOL_SIZE, Pool.DefaultConstructor<PooledFunc<A, S>>(), true);
    }

    static IPool<PooledFunc<A, S>> s_ObjectPool;
    S state;
    Func<S, A> innerFunc;

    public static IPooledFunc<A> Create(S inState, Func<S, A> inFunction) {
        PooledFunc<A, S> func = s_ObjectPool.Alloc();
        func.state = inState;
        func.innerFunc = inFunction;
        return func;
    }

    public void Dispose() {
        state = default(S);
        innerFunc = null;
        s_ObjectPool.Free(this);
    }

    public Func<A> lambda { get; private set;}

    public PooledFunc() {
        lambda = Call;
    }

    private A Call() {
        return innerFunc(state);
    }
}

/// <summary>
/// Pooled Action&lt;A&gt;: lambda passes the state and its argument to the stored action.
/// </summary>
public class PooledAction<A, S> : IPooledAction<A>, IDisposable {
    private const int POOL_SIZE = 8;
    static PooledAction() {
        s_ObjectPool = new DynamicPool<PooledAction<A, S>> (POOL_SIZE, Pool.DefaultConstructor<PooledAction<A, S>>(), true);
    }

    static IPool<PooledAction<A, S>> s_ObjectPool;
    S state;
    Action<S, A> innerAction;

    public static IPooledAction<A> Create(S inState, Action<S, A> inAction) {
        PooledAction<A, S> action = s_ObjectPool.Alloc();
        action.state = inState;
        action.innerAction = inAction;
        return action;
    }

    public void Dispose() {
        state = default(S);
        innerAction = null;
        s_ObjectPool.Free(this);
    }

    public Action<A> lambda { get; private set;}

    public PooledAction() {
        lambda = Call;
    }

    private void Call(A a) {
        innerAction(state, a);
    }
}

/// <summary>
/// Pooled Action with no argument: lambda runs the stored action on the state alone.
/// </summary>
public class PooledAction<S> : IPooledAction, IDisposable {
    private const int POOL_SIZE = 8;
    static PooledAction() {
        s_ObjectPool = new DynamicPool<PooledAction<S>> (POOL_SIZE, Pool.DefaultConstructor<PooledAction<S>>(), true);
    }

    static IPool<PooledAction<S>> s_ObjectPool;
    S state;
    Action<S> innerAction;

    public static IPooledAction Create(S inState, Action<S> inAction) {
        PooledAction<S> action = s_ObjectPool.Alloc();
        action.state = inState;
        action.innerAction = inAction;
        return action;
    }

    public void Dispose() {
        state = default(S);
        innerAction = null;
        s_ObjectPool.Free(this);
    }

    public Action lambda { get; private set;}

    public PooledAction() {
        lambda = Call;
    }

    private void Call() {
        innerAction(state);
    }
}
