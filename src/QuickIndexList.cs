/*
 * Two IList<T> wrappers that pair a List<T> with a Dictionary from item to position, so IndexOf
 * and Contains are hash lookups. QuickIndexList keeps that dictionary lazily: any change other
 * than an Add in the clean state empties it and sets isDirty, and the next IndexOf or Contains
 * rebuilds it in one pass. QuickIndexListOld updates the dictionary on every change and rewrites
 * the positions of shifted items after an insert or removal.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class QuickIndexList<T> : IList<T>, IReadOnlyList<T> {
    private List<T> self = new List<T>();
    private Dictionary<T, int> indexOf = new Dictionary<T, int>();
    /// <summary>
    /// True while indexOf is empty and stale. Clear and the rebuild in Contains or IndexOf reset it
    /// to false.
    /// </summary>
    bool isDirty = false;

    #region IList implementation

    public T this [int index] {
        get {
            return self[index];
        }
        set {
            // The index is emptied only on the step from clean to dirty, so a run of edits
            // triggers one Clear.
            if (!isDirty) indexOf.Clear();
            isDirty = true;
            self[index] = value;
        }
    }

    public int Count => self.Count;

    public bool IsReadOnly => ((ICollection<T>)self).IsReadOnly;

    public void Add (T item) {
        // While clean, appending shifts no other position, so the new entry is the old Count;
        // while dirty, the next rebuild picks it up.
        if (!isDirty) indexOf[item] = self.Count;
        self.Add(item);
    }

    public void Clear () {
        self.Clear();
        indexOf.Clear();
        isDirty = false;
    }

    public bool Contains (T item) {
        // In the rebuild, later copies overwrite earlier ones, so for a, b, a the index holds a→2
        // and b→1.
        if (isDirty) {
            indexOf.Clear();
            for (int i = 0; i < self.Count; ++i) {
                indexOf[self[i]] = i;
            }
            isDirty = false;
        }
        return item != null && indexOf.ContainsKey(item);
    }

    public void CopyTo (T[] array, int arrayIndex) {
        self.CopyTo(array, arrayIndex);
    }

    public IEnumerator<T> GetEnumerator () {
        return self.GetEnumerator();
    }

    public int IndexOf (T item) {
        if (isDirty) {
            indexOf.Clear();
            for (int i = 0; i < self.Count; ++i) {
                indexOf[self[i]] = i;
            }
            isDirty = false;
        }
        // Misses and null both give -1. For a duplicated item the result is its last position, not
        // its first as in List.IndexOf.
        if (item == null) return -1;
        int val;
        if (!indexOf.TryGetValue(item, out val)) return -1;
        return val;
    }

    public void Insert (int index, T item) {
        if (!isDirty) indexOf.Clear();
        self.Insert(index, item);
        isDirty = true;
    }

    public bool Remove (T item) {
        if (!isDirty) indexOf.Clear();
        isDirty = true;
        return self.Remove(item);
    }

    public void RemoveAt (int index) {
        if (!isDirty) indexOf.Clear();
        self.RemoveAt(index);
        isDirty = true;
    }

    IEnumerator IEnumerable.GetEnumerator () {
        return self.GetEnumerator();
    }

    public void AddRange (IEnumerable<T> inRange) {
        if (!isDirty) indexOf.Clear();
        self.AddRange(inRange);
        isDirty = true;
    }

    #endregion
}

public class QuickIndexListOld<T> : IList<T>, IReadOnlyList<T> {
    private List<T> list = new List<T>();
    private Dictionary<T, int> dict = new Dictionary<T, int>();

    #region IList implementation

    public T this [int index] {
        get {
            return list[index];
        }
        set {
            // The replaced item keeps an entry while it still appears at another position.
            T item = list[index];
            list[index] = value;
            int last = list.LastIndexOf(item);
            if (last < 0) dict.Remove(item); else dict[item] = last;
            dict[value] = index;
        }
    }

    public int Count => list.Count;

    public bool IsReadOnly => ((IList)list).IsReadOnly;

    public void Add (T item) {
        // The new item's position is the old Count, which overwrites any entry for an earlier
        // copy.
        dict[item] = list.Count;
        list.Add(item);
    }

    public void Clear () {
        list.Clear();
        dict.Clear();
    }

    public bool Contains (T item) {
        return item != null && dict.ContainsKey(item);
    }

    public void CopyTo (T[] array, int arrayIndex) {
        list.CopyTo(array, arrayIndex);
    }

    public IEnumerator<T> GetEnumerator () {
        return list.GetEnumerator();
    }

    public int IndexOf (T item) {
        if (item != null) {
            int val;
            if (!dict.TryGetValue(item, out val)) return -1;
            return val;
        }
        return -1;
    }

    public void Insert (int index, T item) {
        list.Insert(index, item);
        // Every item from index onward moved up one, so each gets its new position; for a, b, c
        // and Insert(1, x) the loop writes x→1, b→2, c→3.
        for (; index < list.Count; index++) {
            dict[list[index]] = index;
        }
    }

    public bool Remove (T item) {
        int index;
        if (dict.TryGetValue(item, out index)) {
            // The index holds the last copy; the first is removed, as List.Remove does, and the
            // entry is dropped before reindexing so later copies are entered again.
            index = list.IndexOf(item);
            list.RemoveAt(index);
            dict.Remove(item);
            for (; index < list.Count; index++) {
                dict[list[index]] = index;
            }
            return true;
        }
        return false;
    }

    public void RemoveAt (int index) {
        T item = list[index];
        list.RemoveAt(index);
        // Items after the removed one moved down one, so their entries are rewritten from index
        // on.
        for (; index < list.Count; index++) {
            dict[list[index]] = index;
        }
        // A copy left at another position keeps its entry.
        int last = list.LastIndexOf(item);
        if (last < 0) dict.Remove(item); else dict[item] = last;
    }

    IEnumerator IEnumerable.GetEnumerator () {
        return list.GetEnumerator();
    }

    /// <summary>
    /// Only the appended tail is indexed, with before walking from the old Count to the new end.
    /// </summary>
    public void AddRange (IEnumerable<T> inRange) {
        int before = list.Count;
        list.AddRange(inRange);
        for (; before < list.Count; ++before) {
            dict[list[before]] = before;
        }
    }

    #endregion
}
