/*
 * Builds request addresses for one online translator by filling a fixed template with language
 * codes and cleaned text. It relies on the base class for both the code lookup and the text
 * cleaning, and publishes the set of languages it offers for selection.
 */
using System;
using System.Collections.Generic;


namespace Alrivel.Grasshopper {
    public class BingTranslationService : TranslationServiceBase {
        /// <summary>
        /// Template with three placeholders, {from}, {to} and {text}, each substituted by plain
        /// string replacement in CreateUrl.
        /// </summary>
        private const String ServiceUrl = @"http://www.microsofttranslator.com/?from={from}&to={to}&text={text}";

        public override List<TranslationLanguage> SupportedLanguages {
            get {
                // A new list is built on each read, so a caller may change the returned list
                // without affecting later reads. Chinese, Croatian and Maltese have codes in the
                // base class but are not offered here.
                return new List<TranslationLanguage>() {
                        TranslationLanguage.AutoDetect,
                        TranslationLanguage.English,
                        TranslationLanguage.German,
                        TranslationLanguage.French,
                        TranslationLanguage.Italian,
                        TranslationLanguage.Spanish,
                        TranslationLanguage.Arabic,
                        TranslationLanguage.Bulgarian,
                        TranslationLanguage.Catalan,
                        TranslationLanguage.ChineseSimplified,
                        TranslationLanguage.ChineseTraditional,
                        TranslationLanguage.Czech,
                        TranslationLanguage.Danish,
                        TranslationLanguage.Dutch,
                        TranslationLanguage.Estonian,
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

        public override string CreateUrl(String text, TranslationLanguage from, TranslationLanguage to) {
            // Text is substituted last, so a text containing "{from}" or "{to}" stays literal.
            // Example: "hello", English, German gives from=en, to=de, text=hello; AutoDetect maps
            // to an empty code, leaving from= and to= blank.
            return ServiceUrl.Replace("{from}", this.TranslateLanaugeCode(from)).Replace("{to}", this.TranslateLanaugeCode(to)).Replace("{text}", this.CleanSearchText(text));
        }

    }
}
