/*
 * Holds one static assembly field, and the private constructor prevents creating instances.
 */
using System.Reflection;

public sealed class UiTextProvider
{
    private static Assembly resourceAssembly;

    private UiTextProvider()
    {
    }
}
