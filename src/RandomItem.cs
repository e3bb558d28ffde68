using System.Collections.Generic;
using UnityEngine;

public static class RandomItemExtensions
{
    /// <summary>
    /// A random element of an array or list, through UnityEngine.Random.
    /// </summary>
    public static T RandomItem<T>(this IList<T> items)
    {
        return items[Random.Range(0, items.Count)];
    }
}
