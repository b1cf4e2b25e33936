// Stand-in for the SellaVia framework: the languages of the application (SellaVia.Globalization).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SellaVia.Globalization
{
    public class CultureInfoDisplayItem
    {
        public CultureInfoDisplayItem(CultureInfo cultureInfo, string displayName)
        {
            CultureInfo = cultureInfo;
            DisplayName = displayName;
        }

        public CultureInfo CultureInfo { get; }

        public string DisplayName { get; }
    }

    public class LanguageCollector
    {
        public enum LanguageNameDisplay
        {
            NativeName,
            EnglishName,
            DisplayName,
        }

        /// <summary>
        /// The languages the application offers: English, the language of its own resources, and
        /// every language it has satellite resources for, each as a specific culture.
        /// </summary>
        public CultureInfoDisplayItem[] GetLanguages(LanguageNameDisplay display, out int count)
        {
            var names = new List<string> { "en" };
            string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? string.Empty);
            if (!string.IsNullOrEmpty(folder))
            {
                foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
                {
                    if (culture.Name.Length > 0 && Directory.Exists(Path.Combine(folder, culture.Name))
                        && Directory.EnumerateFiles(Path.Combine(folder, culture.Name), "*.resources.dll").Any())
                        names.Add(culture.Name);
                }
            }
            CultureInfoDisplayItem[] languages = names
                .Select(CultureInfo.CreateSpecificCulture)
                .GroupBy(c => c.Name)
                .Select(g => g.First())
                .Select(c => new CultureInfoDisplayItem(c, display == LanguageNameDisplay.NativeName ? c.NativeName
                    : display == LanguageNameDisplay.EnglishName ? c.EnglishName : c.DisplayName))
                .ToArray();
            count = languages.Length;
            return languages;
        }

        /// <summary>
        /// No flag images are shipped: always null.
        /// </summary>
        public Bitmap GetNationalFlag(CultureInfo culture)
        {
            return null;
        }
    }
}
