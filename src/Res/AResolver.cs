using System.Collections.Generic;
using System.Globalization;

namespace Res
{
  /// <summary>
  /// Fills a resource path's {0} with the current UI culture's two-letter code, or with
  /// CultureDefault where that culture is not supported.
  /// </summary>
  public abstract class AResolver
  {
    public abstract bool Contains(string culture);

    public abstract IEnumerable<string> Cultures { get; }

    public abstract string CultureDefault { get; }

    public string Resolve(Res res)
    {
      string culture = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
      return string.Format(res.Path, Contains(culture) ? culture : CultureDefault);
    }
  }
}
