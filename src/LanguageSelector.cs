using System.Globalization;

/// <summary>
/// 言語を選択するクラス
/// Chooses the game's language from the device's language, as Unity's Application.systemLanguage
/// gives it: Japanese on a Japanese device, English on any other.
/// </summary>
public static class LanguageSelector {

	public enum LanguageType {
		JAPANESE,
		ENGLISH,
	}

	public static LanguageType ChooseLanguage() {
		if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja") {
			return LanguageType.JAPANESE;
		}
		return LanguageType.ENGLISH;
	}
}
