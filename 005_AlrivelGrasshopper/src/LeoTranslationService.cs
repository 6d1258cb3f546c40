/*
 * Builds lookup URLs for a dictionary site whose language pairs always include German, and lists
 * the languages it offers. CreateUrl normalizes the requested pair before filling the {from}, {to}
 * and {text} placeholders with the base class's language codes and cleaned search text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrivel.Grasshopper
{
    public class JavaResourceHandler
    {
        public JavaResourceHandler()
        {

        }
    }

    public class LeoTranslationService : TranslationServiceBase
    {
        private const String ServiceUrl = "http://dict.leo.org/{from}{to}?&search={text}";

        public override List<TranslationLanguage> SupportedLanguages
        {
            get
            {
                // Returns a new list on every call. AutoDetect comes first, so the control's
                // combos start on it.
                return new List<TranslationLanguage> { 
                    TranslationLanguage.AutoDetect,
                    TranslationLanguage.English,
                    TranslationLanguage.German,
                    TranslationLanguage.French,
                    TranslationLanguage.Italian, 
                    TranslationLanguage.Spanish,
                    TranslationLanguage.Chinese
                }; 
            }
        }

        public override string CreateUrl(string text, TranslationLanguage from, TranslationLanguage to)
        {
            // For example, English to French has no German and becomes AutoDetect on both sides,
            // and any AutoDetect side makes both AutoDetect. German to English is swapped so
            // German lands in the {to} slot, while English to German stays as is.
            if (from != TranslationLanguage.German && to != TranslationLanguage.German)
            {
                from = TranslationLanguage.AutoDetect;
                to = TranslationLanguage.AutoDetect;
            }
            
            if (from == TranslationLanguage.AutoDetect || to == TranslationLanguage.AutoDetect)
            {
                from = TranslationLanguage.AutoDetect;
                to = TranslationLanguage.AutoDetect;
            }
            else if(from == TranslationLanguage.German)
            {
                TranslationLanguage tmp = from;
                from = to;
                to = tmp;
            }

            return ServiceUrl
                .Replace("{from}", TranslateLanaugeCode(from))
                .Replace("{to}", TranslateLanaugeCode(to))
                .Replace("{text}", CleanSearchText(text));
        }
    }
}
