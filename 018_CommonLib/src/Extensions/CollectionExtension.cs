/*
 * Appends items to a Collection<T> and returns it for chaining; null arguments throw
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CommonLib.Extensions;

public static class CollectionExtension
{
    public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
    {
        if (collection == null)
        {
            throw new ArgumentNullException("collection");
        }

        if (items == null)
        {
            throw new ArgumentNullException("items");
        }

        // Items are added one by one, keeping their order and any duplicates.
        foreach (T item in items)
        {
            collection.Add(item);
        }

        return collection;
    }
}
