using System.Globalization;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class Currency2
{
    private string first;
    private string second;

    public string First()
    {
        return this.first;
    }

    public void First(string value)
    {
        this.first = value;
    }

    public string Second()
    {
        return this.second;
    }

    public void Second(string value)
    {
        this.second = value;
    }

    /// <summary>
    /// The currency code, which the lists sort by.
    /// </summary>
    public string Code
    {
        get { return this.First(); }
    }

    /// <summary>
    /// The currency code, which the lists hold as the item's value.
    /// </summary>
    public string HashCode
    {
        get { return this.First(); }
    }

    /// <summary>
    /// Formats as "first - second" with the invariant culture, so the text does not change with the
    /// device culture.
    /// </summary>
    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", new object[2] { (object)this.First(), (object)this.Second() });
    }
}
