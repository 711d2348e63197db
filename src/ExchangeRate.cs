using System;

public sealed class ExchangeRate
{
    private string code;
    private double rate;
    private DateTime date;

    /// <summary>
    /// Fields keep their defaults: null code, zero rate and DateTime.MinValue date.
    /// </summary>
    public ExchangeRate()
    {
    }

    /// <summary>
    /// The pair's cache key, from ExchangeRateService.GetHashCode.
    /// </summary>
    public string HashCode
    {
        get { return this.code; }
        set { this.code = value; }
    }

    /// <summary>
    /// Units of the target currency for one unit of the source currency.
    /// </summary>
    public double Converted
    {
        get { return this.rate; }
        set { this.rate = value; }
    }

    /// <summary>
    /// When the rate was downloaded.
    /// </summary>
    public DateTime Asked
    {
        get { return this.date; }
        set { this.date = value; }
    }
}
