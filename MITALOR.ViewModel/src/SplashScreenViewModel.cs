/*
 * Supplies the startup window with a list of installed languages, each shown with a flag, and
 * keeps track of which one is selected. The constructor fills the list once. It preselects the
 * culture stored in the settings, or the current thread culture when nothing is stored, and
 * otherwise falls back to the first entry. Start writes the chosen culture back under the same
 * setting that is read at startup. FrmRegVisibility decides whether the registration panel shows,
 * based on the soft registration state.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SellaVia;
using SellaVia.Globalization;
using SellaVia.Windows.Media.Dialog.SplashScreen;
using SellaVia.SoftReg;

namespace MITALOR.ViewModel
{
    public class SplashScreenViewModel : ViewModelBase
	{
		#region member

		// ObseravbleCollection der Ländereinstellungen
		private readonly ObservableCollection<Country> countries = new ObservableCollection<Country>();

        // ausgewählte Ländereinstellung
		private int selectedCountryIndex = -1;
		/// <summary>
		/// Registration object whose state is read by FrmRegVisibility.
		/// </summary>
		private IHDSoftReg softReg = SRFactory.SoftReg("68A", "<SOFTREG_KEY>");

		#endregion

		#region constructor

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="SplashScreenViewModel"/> Klasse.
		/// </summary>
		public SplashScreenViewModel() {
			InitializeCountries();
		}
		#endregion

		#region ObservableCollection Properties

        /// <summary>
        /// Liste der Contriesettings (ObservableCollection)
        /// </summary>
		public ObservableCollection<Country> Countries
        {
            get
            {
                return countries;
            }
        }

		#endregion

		#region UICaption

		/// <summary>
		/// Fenstertitel
		/// </summary>
		public string WindowHeader
		{
			get
			{                
                return Resources.SplashScreenResource.DalnonoProgramName;
			}
		}

		/// <summary>
		/// Beschreibung Taste "Starten"
		/// </summary>
		public string StartDescription
		{
			get
			{			
				return Resources.SplashScreenResource.Start;
			}
		}
		#endregion

		/// <summary>
		/// Shows the registration panel when registration is not valid or fewer than 30 units of
		/// term remain. For example, 29 gives Visible and 30 gives Hidden. Hidden keeps the panel's
		/// layout space.
		/// </summary>
		public Visibility FrmRegVisibility {
			get {
				if (!softReg.IsOk)
					return Visibility.Visible;
				else if (softReg.RemainingTerm < 30)
					return Visibility.Visible;

				return Visibility.Hidden;
			}	
		}

		#region SelectedIndicies

		/// <summary>
		/// ausgewählte Sprache
		/// </summary>
		/// <value></value>
		/// <remarks></remarks>
		public int SelectedCountryIndex
		{
			get
			{
				return selectedCountryIndex;
			}

			// An index that IsValidIndex1 rejects is ignored without an error. An unchanged index
			// raises no change event.
			set
			{
				if (IsValidIndex1(value, countries))
				{
					if (value != selectedCountryIndex)
					{
						selectedCountryIndex = value;
						firePropertyChangedEvent("SelectedCountryIndex");

					}
				}
			}
		}

		#endregion
		#region Initialisierung

		/// <summary>
		/// Fills countries and chooses the initial selection. It is called only from the
		/// constructor, so the list starts out empty here.
		/// </summary>
		void InitializeCountries() {
			LanguageCollector collector = new LanguageCollector();
			int nCount = 0;

			CultureInfoDisplayItem[] cultures = collector.GetLanguages(LanguageCollector.LanguageNameDisplay.NativeName, out nCount);

			string currentLCID = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
			int nSelCountry = -1;
			string selCountry = Setting.GetValue<string>("Culture", "CurrentCulture", "");

			ImageSource source = null;

			if (cultures.Length > 0) {
				int nIndex = -1;
				for (int i = 0; i <= cultures.Length - 1; i++) {
					// Keeps only names made of two word characters, a dash and two uppercase
					// letters, such as "de-DE". Names like "de" or "sr-Latn-RS" are left out.
					if ((Regex.IsMatch(cultures[i].CultureInfo.Name, @"^\w\w-\p{Lu}\p{Lu}$"))) {
						// nIndex counts only the cultures that are kept, so it equals the new
						// entry's position in countries.
						nIndex++;

						// Flagge
						source = LoadBitmap(collector.GetNationalFlag(cultures[i].CultureInfo));
						// When no flag is found, a blank white 16×16 bitmap is used instead, so
						// every entry has an image.
						if (source == null) {
							System.Drawing.Bitmap b = new System.Drawing.Bitmap(16, 16);
							System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
							g.Clear(System.Drawing.Color.White);
							source = LoadBitmap(b);
						}

						countries.Add(new Country(cultures[i].CultureInfo, cultures[i].DisplayName, source));

						// A stored culture takes precedence: when one exists, the current culture
						// is not compared at all. A stored name that matches no entry leaves
						// nSelCountry at -1, and the selection falls back to index 0 below.
						if (selCountry.Length > 0) {
							if (cultures[i].CultureInfo.Name == selCountry) nSelCountry = nIndex;
						} else {
							if (cultures[i].CultureInfo.Name == currentLCID) nSelCountry = nIndex;
						}
					}
				}
			} else {
				// When no languages are found, the current thread culture becomes the only entry
				// and is selected.
				source = LoadBitmap(collector.GetNationalFlag(System.Threading.Thread.CurrentThread.CurrentCulture));
				if (source == null) {
					System.Drawing.Bitmap b = new System.Drawing.Bitmap(16, 16);
					System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b);
					g.Clear(System.Drawing.Color.White);
					source = LoadBitmap(b);
				}

				countries.Add(new Country(System.Threading.Thread.CurrentThread.CurrentCulture, System.Threading.Thread.CurrentThread.CurrentCulture.NativeName, source));
				nSelCountry = 0;
			}

			if (nSelCountry > -1) {
				SelectedCountryIndex = nSelCountry;
			} else {
				if (countries.Count > 0) SelectedCountryIndex = 0;
			}
		}

		/// <summary>
		/// Converts a GDI bitmap to a WPF BitmapSource through its HBITMAP handle. A null input
		/// gives null, which callers replace with the blank flag.
		/// </summary>
		static BitmapSource LoadBitmap(System.Drawing.Bitmap source) {
			if (source != null) {
				return
					System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
					source.GetHbitmap(),
					IntPtr.Zero,
					Int32Rect.Empty,
					BitmapSizeOptions.FromEmptyOptions());
			}

			return null;
		}

		#endregion

		#region public Functions

		/// <summary>
		/// Speichert die ausgewählte Sprache in den Einstellungen
		/// </summary>
		/// <returns>gibt true zurück, wenn eine gültige Sprache gespeichert wurde, ansonsten false</returns>
		public bool Start()
		{
			// Returns false when there is no valid selection or the entry has no culture.
			// Otherwise it stores the culture name under Culture/CurrentCulture, which
			// InitializeCountries reads on the next start.
			if (IsValidIndex1(SelectedCountryIndex, countries))
			{
				CultureInfo newCultureInfo = countries[selectedCountryIndex].CultureInfo;

				if (newCultureInfo != null)
				{
					// Sprache speichern
					Setting.SetValue("Culture", "CurrentCulture", newCultureInfo.Name);
					return true;
				}
			}
			return false;

		}

		#endregion

		void RefreshText()
		{
			if (selectedCountryIndex < 0)
			{
				return;
			}
		}
	}
}
