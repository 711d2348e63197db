using System;
using System.Globalization;
using Mobile.CurrencyConverter.Aspects.Validation;

/// <summary>
/// This validation type blocks the method execution with
/// an exception if any of the tagged parameters is null.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
public sealed class NotNullAttribute : ValidationAttribute
{
    public NotNullAttribute()
    {

    }

    public override void Validate(string argumentExpression, object argument)
    {
        if (argument != null)
        {
            return;
        }

        // Build exception information.
        var exceptionMessage = string.Format(
            CultureInfo.InvariantCulture,
            @"Parameter[{0}] can not be null!",
            new object[] { argumentExpression }
        );

        // ArgumentNullException takes the parameter name first and the message second, the reverse
        // of ArgumentException.
        throw new ArgumentNullException(argumentExpression, exceptionMessage);
    }
}
