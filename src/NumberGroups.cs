/*
 * Returns the first key, in dictionary enumeration order, whose value is at least number, or null
 * when none is.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
public static class NumberGroups
{
    public static string Get(Dictionary<string, float> sets, float number)
    {
        foreach (var set in sets)
        {
            if (set.Value >= number)
                return set.Key;
        }

        return null;
    }
}
