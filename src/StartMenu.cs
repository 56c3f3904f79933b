/*
 * Drives the start menu scene. It stores default settings in PlayerPrefs, builds the language
 * picker and translates the menu labels through the SmartLocalization LanguageManager. Awake
 * chooses the language and calls setTexts before Start runs, so setTexts must cope with
 * languageDialog still being null. Start then caches the scene objects and hides the language and
 * loading panels. changeLanguage saves the picked code under the "language" key, which setTexts
 * reads back on every refresh. Update spins the UFO models and moves a red light along the ring of
 * lights.
 */
using SmartLocalization;
using UnityEngine;

using ArabicSupport;
using System.Collections;

public class StartMenu : MonoBehaviour
{
    /// <summary>
    /// Found in Start, so it is still null when Awake first calls setTexts.
    /// </summary>
    private GameObject languageDialog;
    private GameObject loading;
    /// <summary>
    /// Set true as soon as the picker opens, but cleared only by the Off coroutine after a short
    /// delay.
    /// </summary>
    public bool dialogShown;
    /// <summary>
    /// changeLanguage matches a button against column 0, and setTexts matches the saved code
    /// against column 2.
    /// </summary>
    private string[,] languages;

    /// <summary>
    /// Filled in Start from objects named ufolight1 to ufolight13. The array length sets how many
    /// are looked up and how far the red light cycles.
    /// </summary>
    private Light[] ufolights = new Light[13];
    private GameObject loadingScreen;
    private GameObject ufoclassic;
    private GameObject ufo;
    private GameObject ufotransform;

    /// <summary>
    /// Index of the light shown red, and seconds since it last moved.
    /// </summary>
    private int ufolightcounter;
    private float ufolighttime;
    private LanguageManager lm;

    public Font normal;
    public Font hindi;
    public Font thai;
    public Font other;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("audioOn"))
            PlayerPrefs.SetInt("audioOn", 1);
        if (!PlayerPrefs.HasKey("gyroscopeOn"))
        {
            PlayerPrefs.SetInt("gyroscopeOn", 1);
        }
        if (!PlayerPrefs.HasKey("points"))
            PlayerPrefs.SetInt("points", 0);
        loading = GameObject.Find("loading");
        if (!PlayerPrefs.HasKey("Sensitivity"))
            PlayerPrefs.SetInt("Sensitivity", 50);
        // Shown as a whole-number percent, so the default 50 gives "50 %". The arrow script
        // rewrites the same text.
        GameObject.Find("Percent").GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Sensitivity") + " %";

        // Each row holds the scene object name, the native name shown on the button and the
        // language code.
        languages = new string[38, 3] { { "English", "English", "en" }, { "Spanish", "español", "es" }, { "French", "français", "fr" }, { "German", "Deutsch", "de" }, { "Arabic", "العربية", "ar" }, { "Italian", "italiano", "it" }, { "Portuguese", "português", "pt" }, { "Farsi", "فارسی", "fa" }, { "Chinese", "中国的", "zh-CHS" }, { "Japanese", "日本の", "ja" }, { "Korean", "한국의", "ko" }, { "Vietnamese", "Việt", "vi" }, { "Turkish", "Türk", "tr" }, { "Hindi", "हिंदी", "hi" }, { "Thai", "ภาษาไทย", "th" }, { "Russian", "русский", "ru" }, { "Swahili", "Kiswahili", "sw" }, { "Romanian", "român", "ro" }, { "Malaysian", "Melayu", "ms" }, { "Greek", "ελληνικά", "el" }, { "Indonesian", "Indonesia", "id" }, { "Polish", "polski", "pl" }, { "Dutch", "Nederlands", "nl" }, { "Belarusian", "беларускі", "be" }, { "Danish", "dansk", "da" }, { "Hungarian", "magyar", "hu" }, { "Latvian", "Latvijas", "lv" }, { "Lithuanian", "Lietuvos", "lt" }, { "Norwegian", "norsk", "no" }, { "Slovak", "slovenská", "sk" }, { "Slovenian", "slovenščina", "sl" }, { "Ukrainian", "Український", "uk" }, { "Swedish", "Svenska", "sv" }, { "Bulgarian", "български", "bg" }, { "Czech", "čeština", "cs" }, { "Croatian", "hrvatski", "hr" }, { "Finnish", "suomalainen", "fi" }, { "Estonian", "eesti", "et" } };
        // Every listed button must exist and be active, because GameObject.Find returns null
        // otherwise and the chained calls then fail.
        for (int i = 0; i < languages.GetLength(0); i++)
            GameObject.Find(languages[i, 0]).transform.FindChild("name").GetComponent<TextMesh>().text = languages[i, 1];

        // Arabic and Farsi labels go through ArabicFixer after the loop, so the TextMesh shows
        // shaped Arabic-script text instead of the raw characters.
        GameObject.Find("Arabic").transform.FindChild("name").GetComponent<TextMesh>().text = ArabicFixer.Fix(GameObject.Find("Arabic").transform.FindChild("name").GetComponent<TextMesh>().text);
        GameObject.Find("Farsi").transform.FindChild("name").GetComponent<TextMesh>().text = ArabicFixer.Fix(GameObject.Find("Farsi").transform.FindChild("name").GetComponent<TextMesh>().text);

        lm = LanguageManager.Instance;

        // On first launch the device language is used only if it is supported. Otherwise no
        // language is saved, and the check repeats on the next launch.
        if (!PlayerPrefs.HasKey("language"))
        {
            string systemlanguage = lm.GetSupportedSystemLanguage().languageCode;
            if (lm.IsLanguageSupported(systemlanguage))
            {
                lm.ChangeLanguage(systemlanguage);
                PlayerPrefs.SetString("language", systemlanguage);
            }
        }
        else
        {
            lm.ChangeLanguage(PlayerPrefs.GetString("language"));
        }
        setTexts();
    }

    public string getText(string t)
    {
        return lm.GetTextValue(t);
    }

    private void setTexts()
    {
        // GameObject.Find skips inactive objects, so the picker is switched on briefly to reach
        // the flag buttons inside it. During Awake the field is null and the picker is still
        // active from the scene.
        if (languageDialog)
            languageDialog.SetActive(true);
        for (int i = 0; i < languages.GetLength(0); i++)
            if (languages[i, 2].Equals(PlayerPrefs.GetString("language")))
            {
                // Copies the saved language's flag material onto the menu's language button. If no
                // code matches, the button keeps its material.
                GameObject.Find("LanguageButton").transform.FindChild("LanguagePlane").GetComponent<Renderer>().material = GameObject.Find(languages[i, 0]).transform.FindChild("flag").GetComponent<Renderer>().material;
            }
        if (languageDialog)
            languageDialog.SetActive(false);


        // The fourth label shows the translated control mode, but it is always drawn on the object
        // named Gyroscope.
        string usingGyroscope = "Gyroscope";
        if (PlayerPrefs.GetInt("gyroscopeOn") != 1)
        {
            usingGyroscope = "Joystick";
        }

        // Each row holds a translation key, the target object name and a base scale written as
        // text.
        string[,] translateKeys = new string[4, 3] { { "High Score", "Score", "0.07" }, { "Play", "Play", "0.14" }, { "Sensitivity", "Sensitivity", "0.06" }, { usingGyroscope, "Gyroscope", "0.1" } };
        // Thai and Hindi get their own fonts. Languages listed in englishCountries switch to the
        // other font, and the rest keep normal.
        Font f = normal;
        if (PlayerPrefs.GetString("language").Equals("th"))
        {
            f = thai;
        }
        else if (PlayerPrefs.GetString("language").Equals("hi"))
        {
            f = hindi;
        }
        for (int i = 0; i < translateKeys.GetLength(0); i++)
        {
            string translation = lm.GetTextValue(translateKeys[i, 0]);
            if (PlayerPrefs.GetString("language").Equals("ar")||PlayerPrefs.GetString("language").Equals("fa"))
            {
                translation = ArabicFixer.Fix(translation);
            }
            GameObject textObject = GameObject.Find(translateKeys[i, 1]);
            bool useOtherFont = false;
            string[] englishCountries = { "en", "es", "it", "fr", "de", "nl", "da", "no", "sv", "fi", "et" };
            foreach (string country in englishCountries)
                if (country.Equals(PlayerPrefs.GetString("language")))
                    useOtherFont = true;
            if (useOtherFont)
                f = other;
            textObject.GetComponent<TextMesh>().font = f;
            textObject.GetComponent<TextMesh>().GetComponent<Renderer>().material = f.material;
            textObject.GetComponent<TextMesh>().text = translation;

            // Scale can be overridden per language and row index. For Finnish, row 0 (High Score)
            // goes from 0.07 to 0.06, and row 3 (control mode) goes from 0.1 to 0.09.
            float size = float.Parse(translateKeys[i, 2], System.Globalization.CultureInfo.InvariantCulture);
            string[,] sizeDependsOnLanguage = { { "es", "0", "0.045" }, { "es", "3", "0.06" }, { "fr", "3", "0.075" }, { "it", "0", "0.05" }, { "ja", "3", "0.075" }, { "vi", "3", "0.07" }, { "uk", "3", "0.06" }, { "fi", "0", "0.06" }, { "fi", "3", "0.09" } };
            for (int ii = 0; ii < sizeDependsOnLanguage.GetLength(0); ii++)
                if (PlayerPrefs.GetString("language").Equals(sizeDependsOnLanguage[ii, 0]) && i == int.Parse(sizeDependsOnLanguage[ii, 1]))
                    size = float.Parse(sizeDependsOnLanguage[ii, 2], System.Globalization.CultureInfo.InvariantCulture);
            textObject.transform.localScale = new Vector3(size, size, 0);
        }

        // Appended after the loop writes the translation, so the label reads "<High Score text> :
        // 120". If this ran before the loop, the loop would overwrite it.
        GameObject.Find("Score").GetComponent<TextMesh>().text += " : " + PlayerPrefs.GetInt("points");

        // The loading text is shown only when the language is English.
        if (PlayerPrefs.GetString("language").Equals("en"))
        {
            loading.SetActive(true);
        }
        else
        {
            loading.SetActive(false);
        }
    }

    private void Start()
    {
        // Must run while the picker is still active, because Find skips inactive objects. The
        // picker is hidden at the end of Start.
        languageDialog = GameObject.Find("Languages");
        Time.timeScale = 1;
        // Light names start at 1, so index 0 reads ufolight1.
        for (int i = 0; i < ufolights.Length; i++)
            ufolights[i] = GameObject.Find("ufolight" + (i + 1)).GetComponent<Light>();
        ufoclassic = GameObject.Find("classicufo");
        ufo = GameObject.Find("ufo");
        ufotransform = GameObject.Find("ufotransform");
        loadingScreen = GameObject.Find("loadingScreen");
        // Sizes the loading text to the screen. On a 1080-pixel-high screen the font is 162 px,
        // raised by 81 px.
        loading.GetComponent<GUIText>().fontSize = (int)(Screen.height * 0.15f);
        loading.GetComponent<GUIText>().pixelOffset = new Vector2(0, Screen.height * 0.075f);
        // Offsets the inset by half the screen size in each direction, so the full-screen texture
        // is centred on its position.
        GameObject.Find("screen").GetComponent<GUITexture>().pixelInset = new Rect(0 - (Screen.width / 2), 0 - (Screen.height / 2), Screen.width, Screen.height);
        loadingScreen.SetActive(false);
        languageDialog.SetActive(false);
    }

    /// <summary>
    /// Called with a picker button's object name. A name not in the table changes nothing.
    /// </summary>
    public void changeLanguage(string objectName)
    {
        for (int i = 0; i < languages.GetLength(0); i++)
            if (languages[i, 0].Equals(objectName))
            {
                lm.ChangeLanguage(languages[i, 2]);
                PlayerPrefs.SetString("language", languages[i, 2]);
                setTexts();
            }
    }

    /// <summary>
    /// Clears dialogShown only after 0.01 s, so it still reads true for a moment after the picker
    /// is hidden.
    /// </summary>
    IEnumerator Off()
    {
        yield return new WaitForSeconds(0.01f);
        dialogShown = false;
    }

    public void showLanguages(bool show)
    {
        if (show)
        {
            dialogShown = true;
        }
        else
        {
            StartCoroutine(Off());
        }
        languageDialog.SetActive(show);
    }

    public void showLoadingScreen()
    {
        loadingScreen.SetActive(true);
    }

    private void move(GameObject obj, float f)
    {
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y + f, obj.transform.localPosition.z);
    }

    private void Update()
    {
        // Steps the red light every 0.06 s, back to the first after the last.
        if ((ufolighttime += Time.deltaTime) > 0.06f)
        {
            ufolighttime = 0.0f;
            // The pre-increment wraps the index back to 0 after the thirteenth light, keeping it
            // in the range 0–12.
            if (++ufolightcounter == ufolights.Length)
                ufolightcounter = 0;
        }
        // Each frame, the unselected lights get a new random intensity between 5 and 6, so they
        // flicker. The selected light stays at 8.
        for (int l = 0; l < ufolights.Length; l++)
        {
            if (l == ufolightcounter)
            {
                ufolights[l].intensity = 8;
                ufolights[l].color = Color.red;
            }
            else
            {
                ufolights[l].color = Color.white;
                ufolights[l].intensity = Random.Range(5f, 6f);
            }
        }
        // Scaled by deltaTime: the classic UFO turns 100 degrees per second one way, and
        // ufotransform turns 50 the other way.
        ufoclassic.transform.localEulerAngles += new Vector3(0, Time.deltaTime * -100, 0);
        ufotransform.transform.localEulerAngles += new Vector3(0, Time.deltaTime * 50, 0);
    }
}
