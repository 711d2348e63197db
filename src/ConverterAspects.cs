public sealed class ConverterAspects
{
    /// <summary>
    /// The private constructor keeps other classes from creating instances.
    /// </summary>
    private ConverterAspects()
    {
    }
}
