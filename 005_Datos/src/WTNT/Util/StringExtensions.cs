using System;
using System.Linq;

namespace Datos.WTNT.Util
{
    public static class StringExtensions
    {
        public static int WordCount(string str)
        {
            // Spaces, dots and question marks all separate words, and runs of them count once.
            // "Hi. You?" gives 2.
            return str.Split(new char[] { ' ', '.', '?' }, StringSplitOptions.RemoveEmptyEntries).Length;

        }
        // Reverses string values (by chars)
        public static string Reverse(string str)
        {
            // Convert the string to a character array
            char[] chars = str.ToCharArray();

            // Swap character values from end to start
            for (int i = 0; i < str.Length; i++)
                chars[i] = str[str.Length - 1 - i];

            return new string(chars);
        }
        //Reverses string values (by bytes)
        public static string ReverseByBytes(string str)
        {
            // Convert the string to a character array
            char[] chars = str.ToCharArray();
            
            // Swap byte values from end to start
            for (int i = 0; i < str.Length - 1; i += 2)
            {
                // This moves two-char pairs as units from the end, so "abcd" becomes "cdab".
                chars[i] = str[str.Length - 2 - i];
                chars[i+1] = str[str.Length - 1 - i];
            }
            
            return new string(chars);
        }



        //Prefixes a string[array] items with defined prefix
        public static string[] PrefixNames(string prefix, string[] names)
        {
            string[] newNames = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                newNames[i] = prefix + names[i];
            return newNames;
        }


        //Find index of first difference between strings(while signaling each string-end reached)
        public static int FindFirstDiff(string s1, string s2)
        {
            // This returns the first index where the strings differ or s2 ends. "abc" and "abd"
            // give 2, "ab" and "abc" give 2.
            for (int i = 0; i < s1.Length; i++)
                if (i==s2.Length || s1[i] != s2[i])
                    return i; //Found a difference or reached end of s2
            return s1.Length; //if iteration completed up to this points s1 IS prefix of S2
            
        }

        public static string HumanReadableQuery(string query)
        {
            int i = query.IndexOf("FROM"); //Hope no one breaks this
            if (i < 0)
                i = 0;
            // The result is at most 30 characters taken from the first "FROM", or from the start
            // when there is none; the match is case-sensitive.
            if (i + 30 <= query.Length)
                return query.Substring(i, 30);
            else
                return query.Substring(i);
        
        }

    }
}
