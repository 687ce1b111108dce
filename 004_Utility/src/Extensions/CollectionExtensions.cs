/*
 * Provides a null-safe emptiness check and a set-like add that skips items the collection already
 * contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Utility.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this ICollection<T> source)
        {
            return source == null || source.Count <= 0;
        }
        public static bool AddIfNotContains<T>(this ICollection<T> source, T item)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            // Contains uses the collection's own equality, so for a duplicate nothing is added and
            // false is returned.
            if (source.Contains(item))
            {
                return false;
            }
            source.Add(item);
            return true;
        }
    }
}
