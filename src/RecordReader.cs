using System.Collections.Generic;
using System.Xml;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class RecordReader
{
    private RecordReader()
    {
    }

    /// <summary>
    /// Reads the data file's currency elements, each with a code and a name attribute, in file
    /// order.
    /// </summary>
    public static IList<Currency2> LoadRecords(string path)
    {
        XmlDocument document = new XmlDocument();
        document.Load(path);
        IList<Currency2> list = new List<Currency2>();
        foreach (XmlElement element in document.GetElementsByTagName("currency"))
        {
            Currency2 currency = new Currency2();
            currency.First(element.GetAttribute("code"));
            currency.Second(element.GetAttribute("name"));
            list.Add(currency);
        }
        return list;
    }
}
