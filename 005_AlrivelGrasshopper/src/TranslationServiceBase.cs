/*
 * Defines the contract for translation services that turn a text and a language pair into a
 * request address, plus shared helpers used to build it. Subclasses supply the language list and
 * the address format; CleanSearchText and TranslateLanaugeCode give them cleaned text and short
 * language codes to substitute.
 */
using System;
using System.Collections.Generic;


namespace Alrivel.Grasshopper {
    public abstract class TranslationServiceBase {

        public abstract List<TranslationLanguage> SupportedLanguages { get; }

        /// <summary>
        /// Implemented per service; the single-argument overload below routes here with AutoDetect
        /// for both languages.
        /// </summary>
        public abstract String CreateUrl(String text, TranslationLanguage from, TranslationLanguage to);
        public String CreateUrl(String text) {
            // AutoDetect has no branch in TranslateLanaugeCode, so services that use it receive
            // empty codes for both sides.
            return this.CreateUrl(text, TranslationLanguage.AutoDetect, TranslationLanguage.AutoDetect);
        }

        public String CleanSearchText(String text) {
            // Trims, then removes <, >, &, / and \ one after another. Example: "  a<b>/c " becomes
            // "a<b>/c", then "ab>/c", "ab/c" and "abc". Other characters, spaces inside the text
            // included, pass unchanged; a null text throws on Trim.
            return text.Trim().Replace("<", String.Empty).Replace(">", String.Empty).Replace("&", String.Empty).Replace("/", String.Empty).Replace(@"\", String.Empty);
        }

        /// <summary>
        /// Virtual so a service can return its own codes. Each language is compared in turn and the
        /// first match returns its code; plain Chinese gets zh while the two Chinese variants get
        /// suffixed codes.
        /// </summary>
        public virtual String TranslateLanaugeCode(TranslationLanguage language) {
            if (language == TranslationLanguage.English) {
                return "en";
            } else if (language == TranslationLanguage.German) {
                return "de";
            } else if (language == TranslationLanguage.French) {
                return "fr";
            } else if (language == TranslationLanguage.Italian) {
                return "it";
            } else if (language == TranslationLanguage.Arabic) {
                return "ar";
            } else if (language == TranslationLanguage.Bulgarian) {
                return "bg";
            } else if (language == TranslationLanguage.Catalan) {
                return "ca";
            } else if (language == TranslationLanguage.Chinese) {
                return "zh";
            } else if (language == TranslationLanguage.ChineseSimplified) {
                // Simplified and traditional Chinese carry suffixes; callers substitute them
                // unchanged into addresses.
                return "zh-CHS";
            } else if (language == TranslationLanguage.ChineseTraditional) {
                return "zh-CHT";
            } else if (language == TranslationLanguage.Croatian) {
                return "hr";
            } else if (language == TranslationLanguage.Czech) {
                return "cs";
            } else if (language == TranslationLanguage.Danish) {
                return "da";
            } else if (language == TranslationLanguage.Dutch) {
                return "nl";
            } else if (language == TranslationLanguage.Estonian) {
                return "et";
            } else if (language == TranslationLanguage.Filipino) {
                return "tl";
            } else if (language == TranslationLanguage.Finnish) {
                return "fi";
            } else if (language == TranslationLanguage.Galacian) {
                return "gl";
            } else if (language == TranslationLanguage.Greek) {
                return "el";
            } else if (language == TranslationLanguage.Hebrew) {
                return "iw";
            } else if (language == TranslationLanguage.Hindi) {
                return "hi";
            } else if (language == TranslationLanguage.Hungarian) {
                return "hu";
            } else if (language == TranslationLanguage.Indonesian) {
                return "id";
            } else if (language == TranslationLanguage.Japanese) {
                return "ja";
            } else if (language == TranslationLanguage.Korean) {
                return "ko";
            } else if (language == TranslationLanguage.Latvian) {
                return "lv";
            } else if (language == TranslationLanguage.Lithuanian) {
                return "lt";
            } else if (language == TranslationLanguage.Maltese) {
                return "mt";
            } else if (language == TranslationLanguage.Norwegian) {
                return "no";
            } else if (language == TranslationLanguage.Polish) {
                return "pl";
            } else if (language == TranslationLanguage.Portugese) {
                return "pt";
            } else if (language == TranslationLanguage.Romanian) {
                return "ro";
            } else if (language == TranslationLanguage.Russian) {
                return "ru";
            } else if (language == TranslationLanguage.Serbian) {
                return "sr";
            } else if (language == TranslationLanguage.Slovak) {
                return "sk";
            } else if (language == TranslationLanguage.Slovenian) {
                return "sl";
            } else if (language == TranslationLanguage.Spanish) {
                return "es";
            } else if (language == TranslationLanguage.Swedish) {
                return "sv";
            } else if (language == TranslationLanguage.Thai) {
                return "th";
            } else if (language == TranslationLanguage.Turkish) {
                return "tr";
            } else if (language == TranslationLanguage.Ukranian) {
                return "uk";
            } else if (language == TranslationLanguage.Vietnamese) {
                return "vi";
            } else {
                // Any value without a branch, AutoDetect included, yields an empty string, which
                // callers substitute as an empty code.
                return string.Empty;
            }
        }
    }
}
