/*
 * Returns the element after a given item, wrapping from the last element back to the first.
 */
using System.Collections.Generic;

namespace ZALTELIO.Player.Extensions
{
    public static class IListExtension
    {
        public static T NextOf<T>(this IList<T> list, T item)
        {
            // An item that is not in the list gives index -1, so the first element is returned.
            return list[(list.IndexOf(item) + 1 == list.Count) ? 0 : list.IndexOf(item) + 1];
        }
    }
}
