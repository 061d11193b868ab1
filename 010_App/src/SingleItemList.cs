using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Represents a read-only collection that contains a single element.
/// </summary>
/// <typeparam name="T">The type of the element.</typeparam>
internal sealed class SingleItemList<T>
   : IEnumerable, ICollection, IList, IEnumerable<T>,
    IReadOnlyCollection<T>, IReadOnlyList<T>, ICollection<T>, IList<T>
{
    // Fields
    private readonly T item;

    // Constructors
    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="SingleItemList{T}"/> class.
    /// </summary>
    /// <param name="item">The single element that the new collection
    /// should return.</param>
    public SingleItemList(T item)
    {
        this.item = item;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new SingleItemEnumerator(this.item);
    }
    /// <summary>
    /// Always one element, so every count is fixed at 1.
    /// </summary>
    int ICollection.Count => 1;

    bool ICollection.IsSynchronized => false;

    /// <summary>
    /// The list itself serves as the lock object.
    /// </summary>
    object ICollection.SyncRoot => this;

    /// <summary>
    /// Writes only the slot at index; Array.SetValue throws if that slot is outside the array.
    /// </summary>
    void ICollection.CopyTo(Array array, int index)
    {
        array.SetValue(this.item, index);
    }

    object IList.this[int index]
    {
        get
        {
            // Only index 0 holds the element; any other index throws.
            if (index != 0)
                throw new IndexOutOfRangeException();
            return this.item;
        }
        set { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Fixed size and read-only, so every mutating member throws NotSupportedException.
    /// </summary>
    bool IList.IsFixedSize => true;

    bool IList.IsReadOnly => true;

    int IList.Add(object value)
    {
        throw new NotSupportedException();
    }

    void IList.Clear()
    {
        throw new NotSupportedException();
    }

    bool IList.Contains(object value)
    {
        // A value that cannot be cast to T makes the cast throw instead of returning false.
        return EqualityComparer<T>.Default.Equals(this.item, (T)value);
    }

    int IList.IndexOf(object value)
    {
        // The element sits at index 0, so a match returns 0 and anything else -1.
        if (!EqualityComparer<T>.Default.Equals(this.item, (T)value)) return -1;
        return 0;
    }

    void IList.Insert(int index, object value)
    {
        throw new NotSupportedException();
    }

    void IList.Remove(object value)
    {
        throw new NotSupportedException();
    }

    void IList.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return new SingleItemEnumerator(this.item);
    }

    int IReadOnlyCollection<T>.Count => 1;

    T IReadOnlyList<T>.this[int index]
    {
        get
        {
            if (index != 0)
                throw new IndexOutOfRangeException();
            return this.item;
        }
    }

    int ICollection<T>.Count => 1;

    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T item)
    {
        throw new NotSupportedException();
    }

    void ICollection<T>.Clear()
    {
        throw new NotSupportedException();
    }

    bool ICollection<T>.Contains(T item)
    {
        return EqualityComparer<T>.Default.Equals(this.item, item);
    }

    void ICollection<T>.CopyTo(T[] array, int arrayIndex)
    {
        // Copies one element to arrayIndex; array bounds checks throw if it is out of range.
        array[arrayIndex] = this.item;
    }

    bool ICollection<T>.Remove(T item)
    {
        throw new NotSupportedException();
    }

    T IList<T>.this[int index]
    {
        get
        {
            if (index != 0)
                throw new IndexOutOfRangeException();
            return this.item;
        }
        set { throw new NotSupportedException(); }
    }

    int IList<T>.IndexOf(T item)
    {
        if (!EqualityComparer<T>.Default.Equals(this.item, item)) return -1;
        return 0;
    }

    void IList<T>.Insert(int index, T item)
    {
        throw new NotSupportedException();
    }

    void IList<T>.RemoveAt(int index)
    {
        throw new NotSupportedException();
    }

    // Nested Types
    private sealed class SingleItemEnumerator : IEnumerator<T>
    {
        // Fields
        private readonly T item;
        /// <summary>
        /// False until the first MoveNext, so the first call returns true and every later call
        /// false.
        /// </summary>
        private bool moveNextCalled;

        // Methods
        public SingleItemEnumerator(T item)
        {
            this.item = item;
        }

        // Properties
        object IEnumerator.Current => this.item;

        T IEnumerator<T>.Current => this.item;

        // Methods
        bool IEnumerator.MoveNext()
        {
            // The assignment sets the flag and yields true in one step.
            if (!this.moveNextCalled)
                return (this.moveNextCalled = true);
            return false;
        }

        void IEnumerator.Reset()
        {
            // Clears the flag so enumeration can yield the element once more.
            this.moveNextCalled = false;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
    }
}
