using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Texts by key from the table of the language, Resources/Localization/&lt;language&gt;: a JSON
    /// object of key to text.
    /// </summary>
    public static class LTLocalization
    {
        /// <summary>
        /// The device's language; English here.
        /// </summary>
        public static LanguageType language = LanguageType.EN;

        private static Dictionary<string, string> texts;

        public static void Init()
        {
            texts = JsonMapper.ToObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Localization/" + language).text);
        }

        /// <summary>
        /// A key missing from the table gives the key itself.
        /// </summary>
        public static string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
