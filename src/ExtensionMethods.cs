/*
 * In-place Fisher–Yates shuffle. The int form of Random.Range excludes count, so each swap picks a
 * valid index from i onward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

 public static class ExtensionMethods
{
    public static void Shuffle<T>(this IList<T> ts)
    {
        var count = ts.Count;
        var last = count - 1;
        for (var i = 0; i < last; ++i)
        {
            var r = UnityEngine.Random.Range(i, count);
            var tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }
}
