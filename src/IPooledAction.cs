/*
 * Interfaces for disposable wrappers that expose an Action delegate.
 */
using System;

public interface IPooledAction : IDisposable
{
    new Action lambda { get; }
}

public interface IPooledAction<A> : IDisposable
{
    new Action<A> lambda { get; }
}
