/*
 * Builds a pooled func whose state is the tuple (true, "hello world") and matches an Option
 * holding 0.5f against it. For input 0.5 the func yields "hello world", and the using block
 * disposes it back to its pool.
 */
using UnityEngine;

public static class LambdaTest {
    public static void Init() {
        bool Abool = true;
        string Astring = "hello world";
        using (var Afunc = PooledFunc<float, string, (bool, string)>.Create (
            (Abool, Astring),
            (state, input) => state.Item1 && input > 0 ? state.Item2 : "")) {
                Algebraic.Option<float> some = new Algebraic.Option<float>(0.5f);
                string fin = some.Match(
                    Afunc.lambda,
                    (Algebraic.Unit _) => "");
            }
    }
}
