/*
 * Splits a list into consecutive chunks of chunkSize items, keeping their order.
 */
using System.Collections.Generic;
using System.Linq;

public static class Extensions
{
    public static List<List<T>> partition<T>(this List<T> values, int chunkSize)
    {
        // Five items with chunkSize 2 get keys 0,0,1,1,2, giving [a,b],[c,d],[e].
        return values.Select((x, i) => new { Index = i, Value = x })
                     .GroupBy(x => x.Index / chunkSize)
                     .Select(x => x.Select(v => v.Value).ToList())
                     .ToList();
    }
}
