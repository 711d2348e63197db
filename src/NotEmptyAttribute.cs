using System;
using System.Globalization;
using Mobile.CurrencyConverter.Aspects.Validation;

/// <summary>
/// This validation type blocks the method execution with
/// an exception if any of the tagged parameters is null or empty.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NotEmptyAttribute : ValidationAttribute
{
    public NotEmptyAttribute()
    {

    }

    public override void Validate(string argumentExpression, object argument)
    {
        // Only for string parameters: a non-null, non-string argument makes this cast throw
        // InvalidCastException, and null is reported as ArgumentException, not
        // ArgumentNullException.
        if (!string.IsNullOrEmpty((string)argument))
        {
            return;
        }

        // Build exception information.
        var exceptionMessage = string.Format(
            CultureInfo.InvariantCulture,
            @"Parameter[{0}] can not be null or empty.",
            new object[] { argumentExpression }
        );

        throw new ArgumentException(exceptionMessage, argumentExpression);
    }
}
