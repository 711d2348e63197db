using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class AmountParser
{
    /// <summary>
    /// There are no other members, and the private constructor stops instances being created from
    /// outside.
    /// </summary>
    private AmountParser()
    {
    }
}
