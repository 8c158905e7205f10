using UnityEngine;

namespace CALBEVIK
{
    /// <summary>
    /// The language menu. It hides itself when the scene loads; Show opens it, and a language
    /// button chooses a language by its name and closes it.
    /// </summary>
    public class AISMultiLanguageMenu : MonoBehaviour
    {
        public static AISMultiLanguageMenu Instance;

        void Awake()
        {
            Instance = this;
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Action_Language_Button(string language)
        {
            AISLocalizationController.Instance.SetLanguage((AISLanguage)System.Enum.Parse(typeof(AISLanguage), language));
            gameObject.SetActive(false);
        }
    }
}
