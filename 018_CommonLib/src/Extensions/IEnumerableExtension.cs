/*
 * Sequence helpers: a Fisher–Yates shuffle over a copied list, a null-or-empty test that Shuffle
 * uses as its guard, and a null-checked ForEach.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonLib.Extensions;

public static class IEnumerableExtension
{
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        // Empty input is rejected too, with ArgumentNullException, not only null.
        if (IsNullOrEmpty(source))
        {
            throw new ArgumentNullException(nameof(source));
        }

        var list = source.ToList();
        var random = new Random();
        var n = source.Count();
        // Walks n from the last index down to 1, swapping each slot with a random index in 0..n;
        // for three items n takes 2, then 1.
        while (n-- > 1)
        {
            var k = random.Next(n + 1);
            (list[n], list[k]) = (list[k], list[n]);
        }
        return list;
    }

    public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
    {
        return source == null || !source.Any();
    }

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }
        if (action == null)
        {
            throw new ArgumentNullException(nameof(action));
        }
        foreach (var element in source)
        {
            action(element);
        }
    }
}
