/*
 * A dialog offers three translation services as pages of a navigation tree, and each page is a
 * TranslationServiceControl given the same text and target culture. A page hands its chosen result
 * back through the ITranslator method SendTranslation, which stores it, sets the dialog result to
 * OK and closes the form. Escape or the hidden cancel button closes the form with Cancel.
 */
using System.Globalization;
using System.Windows.Forms;
using Alrivel.Grasshopper.Controls;
using Alrivel.Grasshopper.Interfaces;
using Alrivel.Jade;

namespace Alrivel.Grasshopper.Forms {
    public partial class TranslationServiceForm : JadeForm, ITranslator {
        public TranslationServiceForm() {
        }

        public TranslationServiceForm( string textToTranslate, CultureInfo translateTo ) {
            InitializeComponent();

            // These properties must be set before InitializeForm, which reads them when building
            // each page. TranslateFrom is not set here, so the pages receive its current value,
            // null.
            TranslateTo = translateTo;
            TextToTranslate = textToTranslate;

            InitializeForm();
        }

        private void InitializeForm() {
            // The image list is attached before nodes are added so that their image keys resolve
            // against the names set in the designer.
            navigationPanel.Tree.ImageList = treeImages;

            // Passing this as the translator lets the control call SendTranslation on this form
            // when the user picks a result.
            var node = new Jade.Pebbles.Container.NavigationNode( "Google", "google.png" ) {
                TitleText = "Google",
                ContentControl =
                    new TranslationServiceControl( this, new GoogleTranslationService(), TextToTranslate,
                                                   TranslateFrom, TranslateTo ) {
                                                       Dock = DockStyle.Fill
                                                   }
            };

            navigationPanel.Tree.Nodes.Add( node );

            var node2 = new Jade.Pebbles.Container.NavigationNode( "Bing", "bing.png" ) {
                TitleText = "Bing",
                ContentControl =
                    new TranslationServiceControl( this, new BingTranslationService(), TextToTranslate, TranslateFrom,
                                                   TranslateTo ) {
                                                       Dock = DockStyle.Fill
                                                   }
            };

            navigationPanel.Tree.Nodes.Add( node2 );

            var node3 = new Jade.Pebbles.Container.NavigationNode( "LEO", "leo.png" ) {
                TitleText = "Leo",
                ContentControl =
                    new TranslationServiceControl( this, new LeoTranslationService(), TextToTranslate, TranslateFrom,
                                                   TranslateTo ) {
                                                       Dock = DockStyle.Fill
                                                   }
            };

            navigationPanel.Tree.Nodes.Add( node3 );

            // The first page is selected so that a service is shown when the dialog opens.
            navigationPanel.Tree.SelectedNode = node;
        }

        public CultureInfo TranslateFrom { get; set; }
        public CultureInfo TranslateTo { get; set; }
        public string TextToTranslate { get; set; }
        public string TranslatedText { get; set; }

        /// <summary>
        /// A caller reads TranslatedText after ShowDialog returns OK. Cancelling leaves the value
        /// unchanged.
        /// </summary>
        public void SendTranslation( string text ) {
            TranslatedText = text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// This button is the form's CancelButton with DialogResult Cancel, so Escape closes the
        /// dialog as cancelled.
        /// </summary>
        private void hiddenCancelBtn_Click( object sender, System.EventArgs e ) {
            Close();
        }
    }
}
