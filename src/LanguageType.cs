// The commentary and text language; LanguageController stores TAGLISH as 0 and ENGLISH as 1.
public enum LanguageType
{
	TAGLISH,
	ENGLISH
}
