using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides English or Russian UI strings by key, choosing the language from the device's system
/// language on each lookup. The table is built once in the constructor, and the shared instance
/// inst is created when the class is first used. Components such as BtnShare call inst.GetString
/// instead of reading the table themselves.
/// </summary>
public class Localization
{
    /// <summary>
    /// One table entry, with English text in EngBody and Russian text in RuBody.
    /// </summary>
    public class StrFormat
    {
        public string EngBody;
        public string RuBody;
    }

    public Dictionary<string, StrFormat> LocalizationDict;
    public Localization()
    {
        Dictionary<string, StrFormat> dict = new Dictionary<string, StrFormat>();
        // Dictionary.Add throws on a repeated key, so each key may appear only once in this list.
        dict.Add("ShowAdDesc", new StrFormat()
        {
            EngBody = "Open new element for viewing ads?",
            RuBody = "Открыть новый элемент после просмотра рекламы?"
        });
        dict.Add("do", new StrFormat()
        {
            EngBody = "Yes",
            RuBody = "Да"
        });
        dict.Add("ErrAds", new StrFormat()
        {
            EngBody = "Failed to load the video. Check internet connection",
            RuBody = "Ошибка при загрузке видео. Проверьте интернет соединение"
        });
        dict.Add("PrivPolice", new StrFormat()
        {
            EngBody = "Privacy Policy",
            RuBody = "Политика Конфеденциальности"
        });
        dict.Add("share", new StrFormat()
        {
            EngBody = "Share",
            RuBody = "Поделиться"
        });
        dict.Add("appName", new StrFormat()
        {
            EngBody = "Real Drink Simulator ",
            RuBody = "Real Drink Simulator "
        });
        dict.Add("shake", new StrFormat()
        {
            EngBody = "Shake!!!",
            RuBody = "Потряси!!!"
        });
        dict.Add("dClose", new StrFormat()
        {
            EngBody = "The microwave door is closed",
            RuBody = "Дверца микроволновки закрыта"
        });
        LocalizationDict = dict;
    }

    /// <summary>
    /// Created once when the class is first used, so GetString works without any scene setup.
    /// </summary>
    public static Localization inst = new Localization();

    /// <summary>
    /// Russian and Ukrainian systems both get Russian, and every other language falls back to
    /// English.
    /// </summary>
    public stringFormatLang GetLanguage()
    {
        SystemLanguage lng = Application.systemLanguage;
        // The detected language is written to the Unity log on every lookup.
        Debug.Log(lng);
        if (lng == SystemLanguage.Russian || lng == SystemLanguage.Ukrainian)
        {
            return stringFormatLang.Russian;
        }
        return stringFormatLang.English;
    }


    /// <summary>
    /// Unknown keys return "parse error" rather than null, so UI text still shows something.
    /// </summary>
    public string GetString(string key)
    {
        string str = "parse error";

        if (LocalizationDict.ContainsKey(key))
        {
            // The language is checked again on each call, so nothing is cached between lookups.
            if (GetLanguage() == stringFormatLang.English)
            {
                str = LocalizationDict[key].EngBody;
            }
            else
            {
                str = LocalizationDict[key].RuBody;
            }
        }

        return str;
    }
}
