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
}
