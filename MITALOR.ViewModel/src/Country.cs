using System.Windows.Media;

namespace MITALOR.ViewModel
{
  /// <summary>
  /// Provides methods and properties that provides information about a country
  /// </summary>
  public class Country
  {
    /// <summary>
    /// Holds the language
    /// </summary>
    readonly string text;

    /// <summary>
    /// Holds the culture
    /// </summary>
    readonly string culture = string.Empty;

    /// <summary>
    /// Holds the image source 
    /// </summary>
    readonly ImageSource imageSource = null;

    /// <summary>
    /// Holds the culture info of selected country
    /// </summary>
    readonly System.Globalization.CultureInfo cultureInfo = null;

    /// <summary>
    /// Initializes a new instance of <see cref="Country"/> class.
    /// Sets the properties of the country class accordingly
    /// </summary>
    /// <param name="cultureInfo">The culture info</param>
    /// <param name="text">The language of the country</param>
    /// <param name="imageSource">The image source of the country's flag</param>
    public Country(System.Globalization.CultureInfo cultureInfo, string text, ImageSource imageSource)
    { 
      this.cultureInfo = cultureInfo;
      // The culture name is copied at construction, so a null cultureInfo throws here.
      culture = cultureInfo.Name;
      this.text = text;
      this.imageSource = imageSource;
    }

    /// <summary>
    /// Gets the culture.
    /// </summary>
    /// <value>The culture.</value>
    public string Culture
    {
      get
      {
        return culture;
      }
    }

    /// <summary>
    /// Gets the culture info of selected country.
    /// </summary>
    public System.Globalization.CultureInfo CultureInfo
    {
      get
      {
        return cultureInfo;
      }
    }

    /// <summary>
    /// Gets the image source of country's flag.
    /// </summary>
    public ImageSource ImageSource
    {
      get
      {
        return imageSource;
      }
    }

    /// <summary>
    /// Gets the language of country.
    /// </summary>
    public string Text
    {
      get
      {
        return text;
      }
    }
  }
}
