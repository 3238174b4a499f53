/*
 * Dictionary that fills itself when read: a missing key goes to the generator, and the result is
 * stored and returned. If the generator throws, nothing is stored.
 */
using System;
using System.Collections.Generic;


public class LazyMap<K, V> {
    public Func<K, V> generator {get; private set;}
    public Dictionary<K, V> map {get; private set;} = new Dictionary<K, V>();

    public LazyMap (Func<K,V> inGenerator) {
        generator = inGenerator;
    }

    public V this [K k] {
        get {
            V val;
            if (map.TryGetValue(k, out val)) {
                return val;
            }
            return map [k] = generator(k);
        }
        set {
            map[k] = value;
        }
    }
}
