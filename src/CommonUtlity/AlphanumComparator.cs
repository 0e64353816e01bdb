/*
 * Orders strings so that digit runs inside them compare by numeric value, putting "file9" before
 * "file10". Compare walks both strings in step and cuts each into chunks that are either all
 * digits or all non-digits, using InChunk to find where a chunk ends. Two digit chunks go to
 * CompareDigits, and any other pair is compared as text. The first unequal pair decides the
 * result.
 */
using System;
using System.Collections;
using System.Text;

namespace CyleRa.CommonUtlity
{
   

    public class AlphanumComparator : IComparer
    {
        private enum ChunkType
        {
            Alphanumeric,
            Numeric
        };
        /// <summary>
        /// Returns true when ch has the same digit or non-digit class as otherCh, which is the
        /// chunk's first character, so ch extends the current chunk.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
                type = ChunkType.Numeric;

            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
                || (type == ChunkType.Numeric && !char.IsDigit(ch)))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Leading zeros are dropped, so a longer run means a larger number, and runs of equal
        /// length compare ordinally. For example, "007" vs "10" becomes "7" vs "10", with lengths 1
        /// and 2, giving -1. "0" and "000" both become empty and compare equal.
        /// </summary>
        private static int CompareDigits(string a, string b)
        {
            a = a.TrimStart('0');
            b = b.TrimStart('0');
            if (a.Length != b.Length)
                return a.Length < b.Length ? -1 : 1;
            return Math.Sign(string.CompareOrdinal(a, b));
        }


        public int Compare(object x, object y)
        {

            string s1 = x as string;
            string s2 = y as string;

            // A null or non-string argument makes the pair compare as equal.
            if (s1 == null || s2 == null)
            {

                return 0;
            }


            int thisMarker = 0,
                thatMarker = 0,
                result = 0;
            while (thisMarker < s1.Length || thatMarker < s2.Length)
            {
                // When one string runs out while the other still has chunks, the shorter string
                // sorts first, so "a" precedes "a1".
                if (thisMarker >= s1.Length)
                    return -1;
                else if (thatMarker >= s2.Length)
                    return 1;

                char thisCh = s1[thisMarker],
                     thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder(),
                              thatChunk = new StringBuilder();
                // Each loop reads one maximal chunk and leaves the marker on the first character
                // of the next chunk.
                while (thisMarker < s1.Length)
                {
                    thisChunk.Append(thisCh);

                    thisMarker++;
                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                        if (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0]))
                            continue;
                        else
                            break;
                    }
                    else
                        break;
                }
                while (thatMarker < s2.Length)
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;
                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                        if (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0]))
                            continue;
                        else
                            break;
                    }
                    else
                        break;
                }

                int thisNumericChunk = 0;
                int thatNumericChunk = 0;

                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                   

                    // Digit runs are compared by value without converting to int, so runs of
                    // any length work.
                    result = CompareDigits(thisChunk.ToString(), thatChunk.ToString());

                    if (thisNumericChunk < thatNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisNumericChunk > thatNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    // Mixed or non-digit chunks use string.CompareTo, which is culture-sensitive.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0)

                    return result;
            }
            return 0;






        }
    }
}
