using System.Globalization;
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

    /// <summary>
    /// Reads an amount written in the invariant culture, such as "100" or "12.5". Empty or
    /// non-numeric text gives false.
    /// </summary>
    public static bool TryParse(string text, out double amount)
    {
        return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out amount);
    }
}
