/*
 * Get-or-add extension for ConcurrentDictionary whose factory takes no key and runs only when the
 * key is missing.
 */
using System;
using System.Collections.Concurrent;


public static class LazyMapUtil {
    public static V GetOrAdd<K, V> (this ConcurrentDictionary<K, V> map, K key, Func<V> orElse) {
        if (map.TryGetValue(key, out var val)) {
            return val;
        }
        return map[key] = orElse();
    }
}
