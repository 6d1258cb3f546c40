/*
 * Hosts a translation lookup: two combo boxes pick source and target from the service's
 * SupportedLanguages, the translate button turns the text box content into a service URL that
 * loads in the embedded WebBrowser, and the take button forwards the text selected in that page to
 * the ITranslator. The SelectedIndexChanged handlers keep the pair consistent by moving the other
 * combo, so any programmatic change of SelectedIndex may also change the other selection.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Alrivel.Grasshopper.Interfaces;
using Alrivel.Jade;
using Alrivel.Menhir.Utils;
using mshtml;

namespace Alrivel.Grasshopper.Controls
{
    public partial class TranslationServiceControl : UserControl
    {
        #region fields

        private ITranslator _translator;
        public TranslationServiceBase _service;

        #endregion

        #region constructors

        public TranslationServiceControl()
        {
            InitializeComponent();
        }

        public TranslationServiceControl(ITranslator translator, TranslationServiceBase service, string sourceText, CultureInfo from, CultureInfo to)
        {
            _translator = translator;
            _service = service;

            // InitializeControl needs the created controls and an assigned _service. From is
            // selected before to, because the from handler may move the to combo and the next line
            // then sets the requested target.
            InitializeComponent();
            InitializeControl();
            sourceBox.Text = sourceText;
            fromLanguageCombo.SelectedIndex = FindLanguageIndex(fromLanguageCombo, from);
            toLanguageCombo.SelectedIndex = FindLanguageIndex(toLanguageCombo, to);
        }

        #endregion

        #region initialization

        /// <summary>
        /// Each combo gets one item per supported language, with the enum name as text, the enum as
        /// value and the service code as tag. SupportedLanguages must be non-empty for index 0 to
        /// exist. When the first language is AutoDetect, both handlers fired here leave the
        /// selections at 0.
        /// </summary>
        protected void InitializeControl()
        {
            fromLanguageCombo.Items.Clear();
            toLanguageCombo.Items.Clear();

            foreach (TranslationLanguage lang in _service.SupportedLanguages)
            {
                fromLanguageCombo.Items.Add(new TextValueTagItem(lang.ToString(), lang, _service.TranslateLanaugeCode(lang)));
                toLanguageCombo.Items.Add(new TextValueTagItem(lang.ToString(), lang, _service.TranslateLanaugeCode(lang)));
            }

            fromLanguageCombo.SelectedIndex = 0;
            toLanguageCombo.SelectedIndex = 0;
        }

        #endregion

        #region properties

        public string SourceText
        {
            get
            {
                return sourceBox.Text;
            }
            set
            {
                sourceBox.Text = value;
            }
        }

        #endregion

        #region internals

        /// <summary>
        /// Matches when the display text contains the culture name or the tag equals it; a null
        /// culture or no match gives index 0.
        /// </summary>
        private static int FindLanguageIndex(ComboBox combo, CultureInfo ci)
        {
            if (ci != null)
            {
                for (int i = 0; i < combo.Items.Count; ++i)
                {
                    TextValueTagItem item = combo.Items[i] as TextValueTagItem;
                    if (item.Text.Contains(ci.Name) || item.Tag.ToString() == ci.Name)
                    {
                        return i;
                    }
                }
            }

            return 0;
        }

        private static int FindLanguageIndex(ComboBox combo, TranslationLanguage lang)
        {
            for (int i = 0; i < combo.Items.Count; ++i)
            {
                TextValueTagItem item = combo.Items[i] as TextValueTagItem;
                if ((TranslationLanguage)item.Value == lang)
                {
                    return i;
                }
            }

            return 0;
        }

        private void translateButton_Click(object sender, EventArgs e)
        {
            TranslationLanguage from = (TranslationLanguage)((TextValueTagItem)fromLanguageCombo.SelectedItem).Value;
            TranslationLanguage to = (TranslationLanguage)((TextValueTagItem)toLanguageCombo.SelectedItem).Value;

            // Equal languages are rejected except AutoDetect, which the handlers themselves pair
            // with itself.
            if (from == to && from != TranslationLanguage.AutoDetect)
            {
                MessageBox.Show(this, "Translation into the same language is senseless.", "Validation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            string url = _service.CreateUrl(sourceBox.Text, from, to);
            browser.Navigate(url);
        }

        private void fromLanguageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetValidLanguageCombo(fromLanguageCombo, toLanguageCombo);
        }

        private void toLanguageCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetValidLanguageCombo(toLanguageCombo, fromLanguageCombo);
        }

        /// <summary>
        /// With the Leo list, picking English in one combo sets the other to German, AutoDetect
        /// sets the other to AutoDetect, and German leaves it alone. The slave change fires its own
        /// handler with the roles swapped, which then changes nothing. SelectedIndexChanged fires
        /// only on a real index change, so the chain ends there.
        /// </summary>
        private void SetValidLanguageCombo(ComboBox master, ComboBox slave)
        {
            if (master.SelectedIndex != -1 && slave.SelectedIndex != -1)
            {
                TranslationLanguage masterLang = (TranslationLanguage)((TextValueTagItem)master.SelectedItem).Value;
                TranslationLanguage slaveLang = (TranslationLanguage)((TextValueTagItem)slave.SelectedItem).Value;

                if (masterLang == TranslationLanguage.AutoDetect)
                {
                    if (masterLang != slaveLang)
                    {
                        slave.SelectedIndex = FindLanguageIndex(slave, TranslationLanguage.AutoDetect);
                        return;
                    }
                }
                else if (masterLang != TranslationLanguage.German)
                {
                    slave.SelectedIndex = FindLanguageIndex(slave, TranslationLanguage.German);
                }
            }
        }

        /// <summary>
        /// Acts only on a loaded page, and only a text-range selection is forwarded; a control
        /// selection yields no IHTMLTxtRange and is ignored.
        /// </summary>
        private void takeButton_Click(object sender, EventArgs e)
        {
            if (browser.Document == null || browser.Document.DomDocument == null)
            {
                return;
            }

            IHTMLDocument2 htmlDoc = browser.Document.DomDocument as IHTMLDocument2;

            if (htmlDoc != null && htmlDoc.selection != null)
            {
                IHTMLTxtRange txtRange = htmlDoc.selection.createRange() as IHTMLTxtRange;
                if (txtRange != null)
                {
                    _translator.SendTranslation(txtRange.text);
                }
            }
        }

        #endregion
    }
}
