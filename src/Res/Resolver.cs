/*
 * Generated file of resources, do not modify!
 */

using System.Collections.Generic;

namespace Res
{
  /// <summary>
  /// Singleton listing the supported culture codes, with "en" as the default.
  /// </summary>
  public sealed class Resolver : AResolver
  {
    private Resolver() {}

    public readonly static Resolver Instance = new Resolver();

    /// <summary>
    /// HashSet lookup with the default string comparer, so it is exact and case-sensitive: "EN" or
    /// "en-US" is not found.
    /// </summary>
    public override bool Contains(string culture)
    {
      return cultures.Contains(culture);
    }

    public override IEnumerable<string> Cultures
    {
      get
      {
        return cultures;
      }
    }

    public override string CultureDefault
    {
      get
      {
        return "en";
      }
    }

    private readonly static HashSet<string> cultures = new HashSet<string>(new []
    {
      "de", "en", "fr", "ru", "uk"
    });
  }
}
