using UnityEngine;

public static class Shuffle
{
    ///<summary>
    /// Shuffles a string based on the Fisher Yates Algorithm.
    /// Extension method for strings
    /// </summary>
    public static string ShuffleStr(this string str) 
    {
        char[] chars = str.ToCharArray();
        int n = chars.Length;
        while (n > 1)
        {
            n--;
            int k = Random.Range(0, n + 1);
            char value = chars[k];
            chars[k] = chars[n];
            chars[n] = value;
        }
        return new string(chars);
    }
    
}
