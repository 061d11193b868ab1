/*
 * Provides a read-only list that always holds exactly the one item passed to its constructor. The
 * list is exposed through the generic and non-generic collection interfaces by explicit
 * implementation only, so its members are reachable only through an interface reference. Reads
 * behave as a one-element list: Count is 1, index 0 returns the item and any other index throws,
 * and Contains and IndexOf compare using the default equality comparer. Every mutating member
 * throws NotSupportedException.
 */
namespace System.Collections.Generic;

internal sealed class ReadOnlySingletonCollection<T>(T item) : IEnumerable, ICollection, IList, IEnumerable<T>, IReadOnlyCollection<T>, IReadOnlyList<T>, ICollection<T>, IList<T>
{
    IEnumerator IEnumerable.GetEnumerator() => new Enumerator(item);
    int ICollection.Count => 1;
    bool ICollection.IsSynchronized => false;
    object ICollection.SyncRoot => this;
    /// <summary>
    /// Writes the single item at the given index; SetValue throws if the index is outside the array
    /// or the item does not fit the array's element type.
    /// </summary>
    void ICollection.CopyTo(Array array, int index) => array.SetValue(item, index);
    object? IList.this[int index] { get => index == 0 ? item : throw new IndexOutOfRangeException(); set => throw new NotSupportedException(); }
    bool IList.IsFixedSize => true;
    bool IList.IsReadOnly => true;
    int IList.Add(object? value) => throw new NotSupportedException();
    void IList.Clear() => throw new NotSupportedException();
    bool IList.Contains(object? value) => EqualityComparer<T>.Default.Equals(item, (T?)value);
    int IList.IndexOf(object? value) => EqualityComparer<T>.Default.Equals(item, (T?)value) ? 0 : -1;
    void IList.Insert(int index, object? value) => throw new NotSupportedException();
    void IList.Remove(object? value) => throw new NotSupportedException();
    void IList.RemoveAt(int index) => throw new NotSupportedException();
    IEnumerator<T> IEnumerable<T>.GetEnumerator() => new Enumerator(item);
    int IReadOnlyCollection<T>.Count => 1;
    T IReadOnlyList<T>.this[int index] => index == 0 ? item : throw new IndexOutOfRangeException();
    int ICollection<T>.Count => 1;
    bool ICollection<T>.IsReadOnly => true;
    void ICollection<T>.Add(T item) => throw new NotSupportedException();
    void ICollection<T>.Clear() => throw new NotSupportedException();
    bool ICollection<T>.Contains(T? value) => EqualityComparer<T>.Default.Equals(item, value);
    /// <summary>
    /// Copies the item to arrayIndex and relies on the array indexer for bounds checking, as the
    /// non-generic CopyTo does.
    /// </summary>
    void ICollection<T>.CopyTo(T[] array, int arrayIndex) => array[arrayIndex] = item;
    bool ICollection<T>.Remove(T item) => throw new NotSupportedException();
    T IList<T>.this[int index] { get => index == 0 ? item : throw new IndexOutOfRangeException(); set => throw new NotSupportedException(); }
    int IList<T>.IndexOf(T value) => EqualityComparer<T>.Default.Equals(item, value) ? 0 : -1;
    void IList<T>.Insert(int index, T item) => throw new NotSupportedException();
    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
    /// <summary>
    /// Yields the item once: the first MoveNext sets the flag and returns true, and later calls
    /// return false until Reset clears the flag. Current returns the item at any position.
    /// </summary>
    private sealed class Enumerator(T item) : IEnumerator, IEnumerator<T>
    {
        private bool moveNext;

        object? IEnumerator.Current => item;
        T IEnumerator<T>.Current => item;

        bool IEnumerator.MoveNext()
        {
            if (moveNext)
                return false;
            return moveNext = true;
        }
        void IEnumerator.Reset() => moveNext = false;
        void IDisposable.Dispose() { }
    }
}
