namespace Alrivel.Jade
{
    using System.Drawing;

    using Alrivel.Jade.Design;

    using DesignerSerializer = System.ComponentModel.Design.Serialization.DesignerSerializerAttribute;

    /// <summary>
    /// Represents all Jade user control borders and backgrounds.
    /// </summary>
    public class JadeColorStyle
    {
        /// <summary>
        /// Backing field for SystemWideStyle. Null here means no style has been chosen yet, and the
        /// getter fills it on demand.
        /// </summary>
        private static JadeColorStyle _systemWideStyle;

        /// <summary>
        /// Gets or sets the user control style.
        /// </summary>
        public static JadeColorStyle SystemWideStyle
        {
            get
            {
                // The first read builds a blue style. Assigning null through the setter does not
                // leave the property empty, because the next read builds a fresh blue style and
                // stores it.
                if (_systemWideStyle == null)
                {
                    _systemWideStyle = CreateBlueStyle();
                }

                return _systemWideStyle;
            }

            set
            {
                // No notification is raised here. Code sees the new instance only on its next read
                // of SystemWideStyle.
                _systemWideStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets the text color of a Jade button.
        /// </summary>
        public SingleColor ButtonText
        {
            // Every slot has a private setter, so only the factory methods of this class fill
            // them. The colour objects they hold stay mutable through their own setters, and one
            // object is often assigned to many slots. Changing ButtonBorder.Normal on a preset
            // therefore also changes every other slot given the same border instance.
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade button.
        /// </summary>
        public SingleColor ButtonBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade button.
        /// </summary>
        public GradientColor ButtonBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade check box.
        /// </summary>
        public SingleColor CheckBoxText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade check box.
        /// </summary>
        public SingleColor CheckBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the sign color of a Jade check box.
        /// </summary>
        public SingleColor CheckBoxSign
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade check box.
        /// </summary>
        public GradientColor CheckBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade toggle.
        /// </summary>
        public GradientColor ToggleBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade combo box.
        /// </summary>
        public SingleColor ComboBoxText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade combo box.
        /// </summary>
        public SingleColor ComboBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade combo box.
        /// </summary>
        public GradientColor ComboBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade data-grid-view.
        /// </summary>
        public SingleColor DataGridViewBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade data-grid-view cell.
        /// </summary>
        public SingleColor DataGridViewCellBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade data-grid-view column header.
        /// </summary>
        public SingleColor DataGridViewColumnHeaderBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade data-grid-view row header.
        /// </summary>
        public SingleColor DataGridViewRowHeaderBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade data-grid-view.
        /// </summary>
        public GradientColor DataGridViewBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade data-grid-view cell.
        /// </summary>
        public GradientColor DataGridViewCellBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade data-grid-view column header.
        /// </summary>
        public GradientColor DataGridViewColumnHeaderBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade data-grid-view row header.
        /// </summary>
        public GradientColor DataGridViewRowHeaderBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade date-time-picker.
        /// </summary>
        public SingleColor DateTimePickerText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade date-time-picker.
        /// </summary>
        public SingleColor DateTimePickerBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade date-time-picker.
        /// </summary>
        public GradientColor DateTimePickerBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade form.
        /// </summary>
        public GradientColor FormBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade user control.
        /// </summary>
        public GradientColor UserControlBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade label.
        /// </summary>
        public SingleColor LabelText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade label.
        /// </summary>
        public SingleColor LabelBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade label.
        /// </summary>
        public GradientColor LabelBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade slider.
        /// </summary>
        public SingleColor SliderText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade slider.
        /// </summary>
        public SingleColor SliderBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade slider.
        /// </summary>
        public SingleColor SliderBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade slider background color when true.
        /// </summary>
        public GradientColor SliderOnState
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade slider background color when false.
        /// </summary>
        public GradientColor SliderOffState
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade RadioButton text color
        /// </summary>
        public SingleColor RadioButtonText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade RadioButton border color
        /// </summary>
        public SingleColor RadioButtonBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade RadioButton background color
        /// </summary>
        public GradientColor RadioButtonBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade RadioButton sign color
        /// </summary>
        public SingleColor RadioButtonSign
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade group box.
        /// </summary>
        public SingleColor GroupBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade group box.
        /// </summary>
        public GradientColor GroupBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade group box header.
        /// </summary>
        public SingleColor GroupBoxHeaderText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade group box header.
        /// </summary>
        public GradientColor GroupBoxHeaderBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade group box expander sign
        /// </summary>
        public SingleColor GroupBoxExpanderSign
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade group box expander border
        /// </summary>
        public SingleColor GroupBoxExpanderBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade group box expander background
        /// </summary>
        public SingleColor GroupBoxExpanderBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade text box text color
        /// </summary>
        public SingleColor TextBoxText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade text box border color
        /// </summary>
        public SingleColor TextBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade text box background color
        /// </summary>
        public GradientColor TextBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade masked text box text color
        /// </summary>
        public SingleColor MaskedTextBoxText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade masked text box border color
        /// </summary>
        public SingleColor MaskedTextBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade masked text box background color
        /// </summary>
        public GradientColor MaskedTextBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade rich text box text color
        /// </summary>
        public SingleColor RichTextBoxText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade rich text box border color
        /// </summary>
        public SingleColor RichTextBoxBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Jade rich text box color
        /// </summary>
        public GradientColor RichTextBoxBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade panel.
        /// </summary>
        public SingleColor PanelBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade panel.
        /// </summary>
        public GradientColor PanelBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade split-container.
        /// </summary>
        public SingleColor SplitContainerBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the color of a Jade split-container splitter.
        /// </summary>
        public SingleColor SplitContainerSplitter
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade split-container.
        /// </summary>
        public GradientColor SplitContainerBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the border color of a Jade tab-control.
        /// </summary>
        public SingleColor TabControlBorder
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade tab-control.
        /// </summary>
        public SingleColor TabControlBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the color of a Jade tab-control selector.
        /// </summary>
        public SingleColor TabControlSelectorColor
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade tab-page.
        /// </summary>
        public SingleColor TabPageText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade tab-page.
        /// </summary>
        public GradientColor TabPageBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the text color of a Jade status-strip.
        /// </summary>
        public SingleColor StatusStripText
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the background color of a Jade status-strip.
        /// </summary>
        public GradientColor StatusStripBackground
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the color of the Jade waiting-circle bullet.
        /// </summary>
        public SingleColor WaitingCircleBullet
        {
            get;
            private set;
        }

        /// <summary>
        /// Create the preset blue Jade color style.
        /// </summary>
        /// <returns> A new instance of <see cref="JadeColorStyle"/>. </returns>
        public static JadeColorStyle CreateBlueStyle()
        {
            // Palette for the blue preset. orange1, orange3 and orange5 hold one ARGB value,
            // orange2, orange4 and orange6 hold another, and lightSilver equals
            // disabledLightSilver. Each local feeds different state slots below, so editing one
            // changes only its own slots. Every value is used as given, since only Color.Empty
            // triggers SingleColor's fallback to the normal colour.
            Color lightBlack = Color.FromArgb(0xFF, 0x52, 0x50, 0x49);
            Color lightGray = Color.DarkGray;
            Color lightSilver = Color.FromArgb(0xFF, 0xF1, 0xF1, 0xEB);
            Color normalBlue = Color.FromArgb(0xFF, 0x98, 0xBA, 0xEA);
            Color pushedBlue = Color.FromArgb(0xFF, 0x49, 0x6E, 0xA7);
            Color disabledBlue = Color.FromArgb(0xFF, 0x28, 0x33, 0x66);
            Color hoverBlue1 = Color.FromArgb(0xFF, 0xD5, 0xE6, 0xFB);
            Color yellow1 = Color.FromArgb(0xFF, 0xFF, 0xEC, 0xA1);
            Color yellow2 = Color.FromArgb(0xFF, 0xFF, 0xDA, 0x49);
            Color orange1 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange2 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color orange3 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange4 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color orange5 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange6 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color disabledLightSilver = Color.FromArgb(0xFF, 0xF1, 0xF1, 0xEB);
            Color disabledLightGray = Color.LightGray;

            // Two-argument form: normalBlue for normal, selected, checked, hovered and pushed, and
            // lightSilver only when disabled.
            SingleColor sliderBackground = new SingleColor(normalBlue, lightSilver);
            // Shared border used by most controls. It is pushedBlue in every enabled state and
            // lightGray, which holds Color.DarkGray, when disabled.
            SingleColor singleBorder = new SingleColor(pushedBlue, lightGray);
            // Shared text colour: disabledBlue in every enabled state and lightBlack only when
            // disabled.
            SingleColor singleText = new SingleColor(disabledBlue, lightBlack);
            // Three-argument form: both ends are normalBlue in all enabled states, so the fill is
            // flat, and both ends become disabledLightGray when disabled. Used for forms, user
            // controls, panels, group boxes and split containers.
            GradientColor disabledGradient = new GradientColor(normalBlue, normalBlue, disabledLightGray);

            // Twelve arguments: six start colours, then six end colours, each in the order normal,
            // selected, checked, hovered, pushed, disabled. So normal runs hoverBlue1 to
            // normalBlue, selected orange1 to orange2, checked orange3 to orange4, hovered yellow1
            // to yellow2, pushed orange5 to orange6, and disabled disabledLightSilver to
            // disabledLightGray.
            GradientColor normalGradient = new GradientColor(
                hoverBlue1,
                orange1,
                orange3,
                yellow1,
                orange5,
                disabledLightSilver,
                normalBlue,
                orange2,
                orange4,
                yellow2,
                orange6,
                disabledLightGray);

            // Same layout, but every enabled state runs hoverBlue1 to normalBlue, so hover, push,
            // select and check leave the fill unchanged and only disabled differs. Used for the
            // group box header.
            GradientColor normalGradient2 = new GradientColor(
                hoverBlue1,
                hoverBlue1,
                hoverBlue1,
                hoverBlue1,
                hoverBlue1,
                disabledLightSilver,
                normalBlue,
                normalBlue,
                normalBlue,
                normalBlue,
                normalBlue,
                disabledLightGray);

            // Any slot that neither this initializer nor the statements below assign keeps its
            // default of null. The transparent and white backgrounds here are new objects per
            // slot, unlike the shared locals above.
            JadeColorStyle jadeStyle = new JadeColorStyle
                                           {
                                               FormBackground = disabledGradient,
                                               UserControlBackground = disabledGradient,
                                               DataGridViewBorder = singleBorder,
                                               DataGridViewBackground = normalGradient,
                                               ButtonText = singleText,
                                               ButtonBorder = singleBorder,
                                               ButtonBackground = normalGradient,
                                               ComboBoxText = singleText,
                                               ComboBoxBorder = singleBorder,
                                               ComboBoxBackground = normalGradient,
                                               DateTimePickerText = singleText,
                                               DateTimePickerBorder = singleBorder,
                                               DateTimePickerBackground = normalGradient,
                                               LabelText = singleText,
                                               LabelBorder = singleBorder,
                                               LabelBackground = new GradientColor(Color.Transparent),
                                               RadioButtonText = singleText,
                                               RadioButtonBorder = singleBorder,
                                               RadioButtonSign = singleBorder,
                                               RadioButtonBackground = new GradientColor(Color.Transparent),
                                               CheckBoxText = singleText,
                                               CheckBoxBorder = singleBorder,
                                               CheckBoxSign = singleBorder,
                                               CheckBoxBackground = new GradientColor(Color.Transparent),
                                               ToggleBackground = normalGradient,
                                               TextBoxText = singleText,
                                               TextBoxBorder = singleBorder,
                                               TextBoxBackground = new GradientColor(Color.White),
                                           };

            // These must run after the initializer, because they read the TextBox slots, which are
            // null until it has run. They copy references, so the masked and rich text boxes share
            // the text box's objects. A change through any of the three shows in all of them.
            jadeStyle.MaskedTextBoxText = jadeStyle.TextBoxText;
            jadeStyle.MaskedTextBoxBorder = jadeStyle.TextBoxBorder;
            jadeStyle.MaskedTextBoxBackground = jadeStyle.TextBoxBackground;
            jadeStyle.RichTextBoxText = jadeStyle.TextBoxText;
            jadeStyle.RichTextBoxBorder = jadeStyle.TextBoxBorder;
            jadeStyle.RichTextBoxBackground = jadeStyle.TextBoxBackground;
            jadeStyle.GroupBoxBorder = singleBorder;
            jadeStyle.GroupBoxBackground = disabledGradient;
            jadeStyle.GroupBoxHeaderBackground = normalGradient2;
            jadeStyle.GroupBoxHeaderText = singleText;
            // Fixed named colours that are the same in both presets and in every state.
            jadeStyle.GroupBoxExpanderSign = new SingleColor(Color.DarkBlue);
            jadeStyle.GroupBoxExpanderBorder = new SingleColor(Color.DarkGray);
            jadeStyle.GroupBoxExpanderBackground = new SingleColor(Color.White);
            jadeStyle.PanelBorder = singleBorder;
            jadeStyle.PanelBackground = disabledGradient;
            jadeStyle.SplitContainerBorder = singleBorder;
            jadeStyle.SplitContainerSplitter = singleBorder;
            jadeStyle.SplitContainerBackground = disabledGradient;
            jadeStyle.TabControlBorder = singleBorder;
            jadeStyle.TabControlBackground = new SingleColor(Color.White);
            jadeStyle.TabControlSelectorColor = new SingleColor(Color.Orange);
            jadeStyle.TabPageText = singleText;
            jadeStyle.TabPageBackground = normalGradient;
            jadeStyle.StatusStripText = singleText;
            jadeStyle.StatusStripBackground = normalGradient;
            jadeStyle.SliderText = singleText;
            jadeStyle.SliderBorder = singleBorder;
            jadeStyle.SliderBackground = sliderBackground;
            // Start is Green in all six states, disabled included. End is LightGreen in the
            // enabled states and Gray when disabled, so a disabled on-slider still runs Green to
            // Gray.
            jadeStyle.SliderOnState = new GradientColor(
                Color.Green, Color.Green, Color.Green, Color.Green, Color.Green, Color.Green,
                Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.Gray);
            // Start is Red in the enabled states and DarkGray when disabled. End is Tomato, then
            // Gray when disabled.
            jadeStyle.SliderOffState = new GradientColor(
                Color.Red, Color.Red, Color.Red, Color.Red, Color.Red, Color.DarkGray,
                Color.Tomato, Color.Tomato, Color.Tomato, Color.Tomato, Color.Tomato, Color.Gray);

            // Order is normal, selected, checked, hovered, pushed, disabled. Hovered and disabled
            // are Color.Transparent, which is not Color.Empty, so those states stay transparent
            // instead of falling back to normalBlue.
            jadeStyle.WaitingCircleBullet = new SingleColor(normalBlue, disabledBlue, disabledBlue, Color.Transparent, pushedBlue, Color.Transparent);

            // Every object in the style is created during this call, so two styles from separate
            // calls share no colour instances.
            return jadeStyle;
        }

        /// <summary>
        /// Create the preset silver Jade color style.
        /// </summary>
        /// <returns> A new instance of <see cref="JadeColorStyle"/>. </returns>
        public static JadeColorStyle CreateSilverStyle()
        {
            // Palette for the silver preset, with the same repeated ARGB values as the blue one.
            // orange1, orange3 and orange5 match, orange2, orange4 and orange6 match, and
            // lightSilver equals disabledLightSilver.
            Color lightBlack = Color.FromArgb(0xFF, 0x52, 0x50, 0x49);
            Color lightGray = Color.DarkGray;
            Color lightSilver = Color.FromArgb(0xFF, 0xF1, 0xF1, 0xEB);
            Color normalSilver = Color.FromArgb(0xFF, 0xEC, 0xE9, 0xD8);
            Color pushedSilver = Color.Gray;
            Color disabledSilver = Color.Black;
            Color hoverSilver1 = Color.FromArgb(0xFF, 0xF0, 0xF0, 0xF0);
            Color hoverSilver2 = Color.FromArgb(0xFF, 0xDF, 0xDF, 0xDF);
            Color yellow1 = Color.FromArgb(0xFF, 0xFF, 0xEC, 0xA1);
            Color yellow2 = Color.FromArgb(0xFF, 0xFF, 0xDA, 0x49);
            Color orange1 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange2 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color orange3 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange4 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color orange5 = Color.FromArgb(0xFF, 0xFB, 0xE1, 0xC5);
            Color orange6 = Color.FromArgb(0xFF, 0xFE, 0x99, 0x1E);
            Color disabledLightSilver = Color.FromArgb(0xFF, 0xF1, 0xF1, 0xEB);
            Color disabledLightGray = Color.LightGray;

            // normalSilver in every enabled state and lightSilver only when disabled.
            SingleColor sliderBackground = new SingleColor(normalSilver, lightSilver);
            // pushedSilver, which holds Color.Gray, in every enabled state, and lightGray, which
            // holds Color.DarkGray, when disabled.
            SingleColor singleBorder = new SingleColor(pushedSilver, lightGray);
            // Color.Black, held by disabledSilver, in every enabled state and lightBlack only when
            // disabled.
            SingleColor singleText = new SingleColor(disabledSilver, lightBlack);
            // Flat hoverSilver2 at both ends in all enabled states, and disabledLightGray at both
            // ends when disabled.
            GradientColor disabledGradient = new GradientColor(hoverSilver2, hoverSilver2, disabledLightGray);

            // Same layout as the blue normal gradient. Only the normal pair changes, to
            // hoverSilver1 running into hoverSilver2.
            GradientColor normalGradient = new GradientColor(
                hoverSilver1,
                orange1,
                orange3,
                yellow1,
                orange5,
                disabledLightSilver,
                hoverSilver2,
                orange2,
                orange4,
                yellow2,
                orange6,
                disabledLightGray);

            // Every enabled state runs hoverSilver1 to hoverSilver2, so only disabled changes the
            // group box header.
            GradientColor normalGradient2 = new GradientColor(
                hoverSilver1,
                hoverSilver1,
                hoverSilver1,
                hoverSilver1,
                hoverSilver1,
                disabledLightSilver,
                hoverSilver2,
                hoverSilver2,
                hoverSilver2,
                hoverSilver2,
                hoverSilver2,
                disabledLightGray);

            // As in the blue preset, slots left unassigned here and below keep their default of
            // null.
            JadeColorStyle jadeStyle = new JadeColorStyle
                                           {
                                               FormBackground = disabledGradient,
                                               UserControlBackground = disabledGradient,
                                               DataGridViewBorder = singleBorder,
                                               DataGridViewBackground = normalGradient,
                                               ButtonText = singleText,
                                               ButtonBorder = singleBorder,
                                               ButtonBackground = normalGradient,
                                               ComboBoxText = singleText,
                                               ComboBoxBorder = singleBorder,
                                               ComboBoxBackground = normalGradient,
                                               DateTimePickerText = singleText,
                                               DateTimePickerBorder = singleBorder,
                                               DateTimePickerBackground = normalGradient,
                                               LabelText = singleText,
                                               LabelBorder = singleBorder,
                                               LabelBackground = new GradientColor(Color.Transparent),
                                               RadioButtonText = singleText,
                                               RadioButtonBorder = singleBorder,
                                               RadioButtonSign = singleBorder,
                                               RadioButtonBackground = new GradientColor(Color.Transparent),
                                               CheckBoxText = singleText,
                                               CheckBoxBorder = singleBorder,
                                               CheckBoxSign = singleBorder,
                                               CheckBoxBackground = new GradientColor(Color.Transparent),
                                               ToggleBackground = normalGradient,
                                               TextBoxText = singleText,
                                               TextBoxBorder = singleBorder,
                                               TextBoxBackground = new GradientColor(Color.White),
                                           };

            // Must follow the initializer for the same reason as in the blue preset. The three
            // text-box families again share one set of instances.
            jadeStyle.MaskedTextBoxText = jadeStyle.TextBoxText;
            jadeStyle.MaskedTextBoxBorder = jadeStyle.TextBoxBorder;
            jadeStyle.MaskedTextBoxBackground = jadeStyle.TextBoxBackground;
            jadeStyle.RichTextBoxText = jadeStyle.TextBoxText;
            jadeStyle.RichTextBoxBorder = jadeStyle.TextBoxBorder;
            jadeStyle.RichTextBoxBackground = jadeStyle.TextBoxBackground;
            jadeStyle.GroupBoxBorder = singleBorder;
            jadeStyle.GroupBoxBackground = disabledGradient;
            jadeStyle.GroupBoxHeaderBackground = normalGradient2;
            jadeStyle.GroupBoxHeaderText = singleText;
            jadeStyle.GroupBoxExpanderSign = new SingleColor(Color.DarkBlue);
            jadeStyle.GroupBoxExpanderBorder = new SingleColor(Color.DarkGray);
            jadeStyle.GroupBoxExpanderBackground = new SingleColor(Color.White);
            jadeStyle.PanelBorder = singleBorder;
            jadeStyle.PanelBackground = disabledGradient;
            jadeStyle.SplitContainerBorder = singleBorder;
            jadeStyle.SplitContainerSplitter = singleBorder;
            jadeStyle.SplitContainerBackground = disabledGradient;
            jadeStyle.TabControlBorder = singleBorder;
            jadeStyle.TabControlBackground = new SingleColor(Color.White);
            jadeStyle.TabControlSelectorColor = new SingleColor(Color.Orange);
            jadeStyle.TabPageText = singleText;
            jadeStyle.TabPageBackground = normalGradient;
            jadeStyle.StatusStripText = singleText;
            jadeStyle.StatusStripBackground = normalGradient;
            jadeStyle.SliderText = singleText;
            jadeStyle.SliderBorder = singleBorder;
            jadeStyle.SliderBackground = sliderBackground;
            jadeStyle.SliderOnState = new GradientColor(
                Color.Green, Color.Green, Color.Green, Color.Green, Color.Green, Color.Green,
                Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.LightGreen, Color.Gray);
            jadeStyle.SliderOffState = new GradientColor(
                Color.Red, Color.Red, Color.Red, Color.Red, Color.Red, Color.DarkGray,
                Color.Tomato, Color.Tomato, Color.Tomato, Color.Tomato, Color.Tomato, Color.Gray);

            // Selected and checked are Color.Black through disabledSilver. Hovered and disabled
            // are Color.Transparent and are returned as stored.
            jadeStyle.WaitingCircleBullet = new SingleColor(normalSilver, disabledSilver, disabledSilver, Color.Transparent, pushedSilver, Color.Transparent);

            return jadeStyle;
        }
    }
}
