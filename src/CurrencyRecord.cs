using System.Globalization;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class CurrencyRecord
{
    private string code;
    private string name;

    public string GetCode()
    {
        return this.code;
    }

    public void SetCode(string value)
    {
        this.code = value;
    }

    public string GetName()
    {
        return this.name;
    }

    public void SetName(string value)
    {
        this.name = value;
    }

    /// <summary>
    /// The currency code, which the lists sort by.
    /// </summary>
    public string Code
    {
        get { return this.GetCode(); }
    }

    /// <summary>
    /// The currency code, which the lists hold as the item's value.
    /// </summary>
    public string HashCode
    {
        get { return this.GetCode(); }
    }

    /// <summary>
    /// Formats as "code - name" with the invariant culture, so the text does not change with the
    /// device culture.
    /// </summary>
    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", this.GetCode(), this.GetName());
    }
}
