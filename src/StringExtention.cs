/*
 * Adds string.replace, which removes length characters at startingIndex and inserts substring
 * there; for example, replace("a_b", 1, 1, "5") gives "a5b".
 */
using System.Text;

public static class StringExtention
{
    public static string replace(this string str, int startingIndex, int length, string substring)
    {
        StringBuilder builder = new StringBuilder(str);
        builder.Remove(startingIndex, length);
        builder.Insert(startingIndex, substring);
        return builder.ToString();
    }
}
