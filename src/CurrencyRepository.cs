/*
 * Loads currency records from the data file beside the assembly, throwing FileNotFoundException
 * when that file is absent.
 */
using System.Collections.Generic;
using System.IO;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class CurrencyRepository
{
  private CurrencyRepository()
  {
  }

  public static IList<CurrencyRecord> List()
  {
    if (!File.Exists(CultureHelper.GetDataFilePath()))
      throw new FileNotFoundException("currencies.xml");

    return RecordReader.LoadRecords(CultureHelper.GetDataFilePath());
  }
}
