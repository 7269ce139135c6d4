/*
 * Compares strings so that runs of digits are ordered by their numeric value, e.g. "a2" before
 * "a10". Each string's split parts are cached until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class NaturalSortComparer<T> : IDisposable, IComparer<string> {
     private readonly bool isAscending;
     private Dictionary<string, string[]> table = new Dictionary<string, string[]>();

     public NaturalSortComparer(bool inAscendingOrder = true) {
         isAscending = inAscendingOrder;
    }

     int IComparer<string>.Compare(string x, string y) {

         if (x == y) {
             return 0;
         }

         string[] x1, y1;
         if (!table.TryGetValue(x, out x1)) {
             // Spaces are dropped, and the capturing group keeps the digit runs, e.g. "file10"
             // splits into "file", "10" and "".
             x1 = Regex.Split(x.Replace(" ", string.Empty), "([0-9]+)");
             table.Add(x, x1);
         }
         if (!table.TryGetValue(y, out y1)) {
             y1 = Regex.Split(y.Replace(" ", string.Empty), "([0-9]+)");
             table.Add(y, y1);
         }

         int returnVal;

         for (int i = 0; i < x1.Length && i < y1.Length; i++) {
             if (x1[i] != y1[i]) {
                 returnVal = PartCompare(x1[i], y1[i]);
                return isAscending ? returnVal : -returnVal;
             }
         }
         // When all shared parts are equal, the string with fewer parts compares as greater.
         if (y1.Length > x1.Length) {
             returnVal = 1;
         }
         else if (x1.Length > y1.Length) {
             returnVal = -1;
         }
         else {
             returnVal = 0;
         }
        return isAscending ? returnVal : -returnVal;
     }

     private static int PartCompare(string left, string right) {
         int x, y;
         // When either part does not parse as an int, including digit runs too long for int, it
         // falls back to string CompareTo.
         if (!int.TryParse(left, out x))
             return left.CompareTo(right);

         if (!int.TryParse(right, out y))
             return left.CompareTo(right);

         return x.CompareTo(y);
     }

     /// <summary>
     /// After this the cache is null, so the comparer must not be used again.
     /// </summary>
     public void Dispose() {
         table.Clear();
         table = null;
    }


}
