public sealed class ExchangeRateService
{
    /// <summary>
    /// The private constructor keeps other classes from creating instances.
    /// </summary>
    private ExchangeRateService()
    {
    }
}
