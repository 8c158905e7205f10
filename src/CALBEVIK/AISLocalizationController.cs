namespace CALBEVIK
{
    /// <summary>
    /// The languages of the title textures, in the order of UI_Manager.Title_Lang.
    /// </summary>
    public enum AISLanguage { English, Spanish, Arabic, Chinese, French, Japanese, Russian, Korean, Dutch, Hindi, German }

    /// <summary>
    /// Holds the selected language and tells listeners when it changes.
    /// </summary>
    public class AISLocalizationController
    {
        public static AISLocalizationController Instance = new AISLocalizationController();

        public event System.Action languageChanged;

        AISLanguage selected_language = AISLanguage.English;

        public static AISLanguage GetSelectedLanguage { get { return Instance.selected_language; } }

        public void SetLanguage(AISLanguage language)
        {
            selected_language = language;
            if (languageChanged != null)
            {
                languageChanged();
            }
        }
    }
}
