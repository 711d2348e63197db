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
    public static IList<CurrencyRecord> LoadRecords(string path)
    {
        XmlDocument document = new XmlDocument();
        document.Load(path);
        IList<CurrencyRecord> list = new List<CurrencyRecord>();
        foreach (XmlElement element in document.GetElementsByTagName("currency"))
        {
            CurrencyRecord currency = new CurrencyRecord();
            currency.SetCode(element.GetAttribute("code"));
            currency.SetName(element.GetAttribute("name"));
            list.Add(currency);
        }
        return list;
    }
}
