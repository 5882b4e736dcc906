using System;
using System.Collections.Generic;

/// <summary>
/// Orders strings the way people read numbers in them: "map2" before "map10". Runs of digits
/// compare by value, everything else character by character (case-insensitive).
/// </summary>
public class NaturalSortComparer<T> : IComparer<T>
{
    private readonly bool isAscending;

    public NaturalSortComparer(bool inAscendingOrder = true)
    {
        isAscending = inAscendingOrder;
    }

    public int Compare(T x, T y)
    {
        int result = CompareStrings(x == null ? string.Empty : x.ToString(), y == null ? string.Empty : y.ToString());
        return isAscending ? result : -result;
    }

    private static int CompareStrings(string a, string b)
    {
        int i = 0, j = 0;
        while (i < a.Length && j < b.Length)
        {
            if (char.IsDigit(a[i]) && char.IsDigit(b[j]))
            {
                int si = i, sj = j;
                while (i < a.Length && char.IsDigit(a[i])) i++;
                while (j < b.Length && char.IsDigit(b[j])) j++;
                string na = a.Substring(si, i - si).TrimStart('0');
                string nb = b.Substring(sj, j - sj).TrimStart('0');
                // Without leading zeros, a longer run is a larger number; equal lengths compare
                // digit by digit.
                if (na.Length != nb.Length)
                {
                    return na.Length.CompareTo(nb.Length);
                }
                int c = string.CompareOrdinal(na, nb);
                if (c != 0)
                {
                    return c;
                }
            }
            else
            {
                int c = char.ToLowerInvariant(a[i]).CompareTo(char.ToLowerInvariant(b[j]));
                if (c != 0)
                {
                    return c;
                }
                i++;
                j++;
            }
        }
        return (a.Length - i).CompareTo(b.Length - j);
    }
}
