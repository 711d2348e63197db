// Stand-in for the program's table of hidden strings, which the first commit does not hold. Nothing
// is decoded: a string's number is returned as invariant decimal text, and the resources that the
// program opens through it are named and keyed by those numbers.
using System.Globalization;

public static class StringResources
{
    public static string LookupString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
