/*
 * Interfaces for disposable wrappers that expose a Func delegate.
 */
using System;

public interface IPooledFunc<A> : IDisposable
{
    new Func<A> lambda { get; }
}

public interface IPooledFunc<A, B> : IDisposable
{
    new Func<A, B> lambda { get; }
}
