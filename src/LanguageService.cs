using System.Globalization;
using System.Resources;

namespace PELDEBEX.Client.Language
{
	/// <summary>
	/// Looks up the string table by number in the current language, and tells of a change of language.
	/// </summary>
	public static class LanguageService
	{
		private static readonly ResourceManager m_strings = new ResourceManager("PELDEBEX.Library.SendItems.LanguageService", typeof(LanguageService).Assembly);
		private static CultureInfo m_culture = CultureInfo.CurrentUICulture;

		public static event LanguageChangedDlg LanguageChanged;

		/// <summary>
		/// Returns the string of the given id in the current language.
		/// </summary>
		public static string GetString(int id)
		{
			return m_strings.GetString(id.ToString(CultureInfo.InvariantCulture), m_culture);
		}

		/// <summary>
		/// Makes the given culture the current language and raises LanguageChanged; callable from any thread.
		/// </summary>
		public static void SetLanguage(string cultureCode)
		{
			m_culture = CultureInfo.GetCultureInfo(cultureCode);
			LanguageChanged?.Invoke(null, cultureCode);
		}
	}

	/// <summary>
	/// Handles a change of the current language to the given culture.
	/// </summary>
	public delegate void LanguageChangedDlg(object sender, string cultureCode);
}
