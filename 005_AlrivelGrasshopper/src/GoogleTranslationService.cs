/*
 * Turns a piece of text plus a source and target language into an address for the Google Translate
 * web page, with both language codes and the text placed in the URL fragment after the hash.
 * CreateUrl fills the template, asking TranslateLanaugeCode for each language code and
 * CleanSearchText for the text. SupportedLanguages lists the languages offered, with AutoDetect
 * first.
 */
using System.Collections.Generic;
namespace Alrivel.Grasshopper
{
    public class GoogleTranslationService : TranslationServiceBase
    {
        /// <summary>
        /// Template whose three placeholders CreateUrl fills in, with vertical bars separating the
        /// source code, target code and text.
        /// </summary>
        private const string ServiceUrl = "http://translate.google.ch/#{from}|{to}|{text}";

        public override List<TranslationLanguage> SupportedLanguages
        {
            get
            {
                // Builds a new list on every read, so a caller who changes the returned list does
                // not affect later reads.
                return new List<TranslationLanguage>
                {
                    TranslationLanguage.AutoDetect,
                    TranslationLanguage.English,
                    TranslationLanguage.German,
                    TranslationLanguage.French,
                    TranslationLanguage.Italian,
                    TranslationLanguage.Spanish,
                    TranslationLanguage.Arabic,
                    TranslationLanguage.Bulgarian,
                    TranslationLanguage.Catalan,
                    TranslationLanguage.Chinese,
                    TranslationLanguage.ChineseSimplified,
                    TranslationLanguage.ChineseTraditional,
                    TranslationLanguage.Croatian,
                    TranslationLanguage.Czech,
                    TranslationLanguage.Danish,
                    TranslationLanguage.Dutch,
                    TranslationLanguage.Filipino,
                    TranslationLanguage.Finnish,
                    TranslationLanguage.Galacian,
                    TranslationLanguage.Greek,
                    TranslationLanguage.Hebrew,
                    TranslationLanguage.Hindi,
                    TranslationLanguage.Hungarian,
                    TranslationLanguage.Indonesian,
                    TranslationLanguage.Japanese,
                    TranslationLanguage.Korean,
                    TranslationLanguage.Latvian,
                    TranslationLanguage.Lithuanian,
                    TranslationLanguage.Maltese,
                    TranslationLanguage.Norwegian,
                    TranslationLanguage.Polish,
                    TranslationLanguage.Portugese,
                    TranslationLanguage.Romanian,
                    TranslationLanguage.Russian,
                    TranslationLanguage.Serbian,
                    TranslationLanguage.Slovak,
                    TranslationLanguage.Slovenian,
                    TranslationLanguage.Swedish,
                    TranslationLanguage.Thai,
                    TranslationLanguage.Turkish,
                    TranslationLanguage.Ukranian,
                    TranslationLanguage.Vietnamese
                };
            }
        }

        public override string CreateUrl(string text, TranslationLanguage from, TranslationLanguage to)
        {
            // The text is substituted last, so any placeholder-like braces in the cleaned text
            // stay as they are. For example, English to German with text T gives the template's
            // address with the English code, a bar, the German code, a bar, then the cleaned T.
            return ServiceUrl.Replace("{from}", TranslateLanaugeCode(from)).Replace("{to}", TranslateLanaugeCode(to)).Replace("{text}", CleanSearchText(text));
        }

        public override string TranslateLanaugeCode(TranslationLanguage language)
        {
            // Only the two Chinese variants get region-tagged codes here; every other language,
            // including plain Chinese, falls through to the base mapping.
            if (language == TranslationLanguage.ChineseSimplified)
            {
                return "zh-CN";
            }
            else if (language == TranslationLanguage.ChineseTraditional)
            {
                return "zh-TW";
            }
            return base.TranslateLanaugeCode(language);
        }
    }
}
