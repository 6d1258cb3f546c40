namespace Alrivel.Jade
{
    using System.Drawing;

    using Alrivel.Jade.Design;
    using Alrivel.Menhir.Base;

    using TypeConverter = System.ComponentModel.TypeConverterAttribute;
    using DesignerSerializer = System.ComponentModel.Design.Serialization.DesignerSerializerAttribute;

    using Browsable = System.ComponentModel.BrowsableAttribute;

    /// <summary>
    /// Represents the value of a gradient Jade style.
    /// </summary>
    [TypeConverter(typeof(GradientColorExpandableObjectConverter))]
    [DesignerSerializer("Alrivel.Jade.Design.GradientColorCodeDomSerializer", typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
    public class GradientColor
    {
        #region Static fields

        /// <summary>
        /// Represents an empty gradient style value.
        /// </summary>
        public static readonly GradientColor Empty = new GradientColor(Color.Empty);

        #endregion

        #region Instance fields

        /// <summary>
        /// Start and end colours for each state. No copies are made: the instances reaching the
        /// SingleColor constructor are stored as given, and every setter below writes through into
        /// them. GradientColor.Empty is one shared instance, so writing through its setters changes
        /// it for every holder.
        /// </summary>
        private SingleColor _start;
        private SingleColor _end;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        public GradientColor(Color color)
            : this(color, color, color, color, color, color, color, color, color, color, color, color)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="start">
        /// The start color.
        /// </param>
        /// <param name="end">
        /// The end color.
        /// </param>
        public GradientColor(Color start, Color end)
            : this(start, start, start, start, start, start, end, end, end, end, end, end)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="start">
        /// The start color.
        /// </param>
        /// <param name="end">
        /// The end color.
        /// </param>
        /// <param name="disabled">
        /// The disabled state color.
        /// </param>
        public GradientColor(Color start, Color end, Color disabled)
            : this(start, start, start, start, start, disabled, end, end, end, end, end, disabled)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="normal">
        /// The normal state color.
        /// </param>
        /// <param name="selected">
        /// The selected state color.
        /// </param>
        /// <param name="checked">
        /// The checked state color.
        /// </param>
        /// <param name="hovered">
        /// The hovered state color.
        /// </param>
        /// <param name="pushed">
        /// The pushed state color.
        /// </param>
        /// <param name="disabled">
        /// The disabled state color.
        /// </param>
        public GradientColor(Color normal, Color selected, Color @checked, Color hovered, Color pushed, Color disabled)
            : this(normal, selected, @checked, hovered, pushed, disabled, normal, selected, @checked, hovered, pushed, disabled)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="normal">
        /// The normal state color.
        /// </param>
        /// <param name="selected">
        /// The selected state color.
        /// </param>
        /// <param name="hovered">
        /// The hovered state color.
        /// </param>
        /// <param name="pushed">
        /// The pushed state color.
        /// </param>
        /// <param name="disabled">
        /// The disabled state color.
        /// </param>
        public GradientColor(Color normal, Color selected, Color hovered, Color pushed, Color disabled)
            : this(normal, selected, selected, hovered, pushed, disabled, normal, selected, selected, hovered, pushed, disabled)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="startNormal">
        /// The normal state start color.
        /// </param>
        /// <param name="startSelected">
        /// The selected state start color.
        /// </param>
        /// <param name="startHovered">
        /// The hovered state start color.
        /// </param>
        /// <param name="startPushed">
        /// The pushed state start color.
        /// </param>
        /// <param name="startDisabled">
        /// The disabled state start color.
        /// </param>
        /// <param name="endNormal">
        /// The normal state end color.
        /// </param>
        /// <param name="endSelected">
        /// The selected state end color.
        /// </param>
        /// <param name="endHover">
        /// The hovered state end color.
        /// </param>
        /// <param name="endPushed">
        /// The pushed state end color.
        /// </param>
        /// <param name="endDisabled">
        /// The disabled state end color.
        /// </param>   
        public GradientColor(
            Color startNormal,
            Color startSelected,
            Color startHovered,
            Color startPushed,
            Color startDisabled,
            Color endNormal,
            Color endSelected,
            Color endHover,
            Color endPushed,
            Color endDisabled)
            : this(new SingleColor(startNormal, startSelected, startSelected, startHovered, startPushed, startDisabled),
                   new SingleColor(endNormal, endSelected, endSelected, endHover, endPushed, endDisabled))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="startNormal">
        /// The normal state start color.
        /// </param>
        /// <param name="startSelected">
        /// The selected state start color.
        /// </param>
        /// <param name="startHovered">
        /// The hovered state start color.
        /// </param>
        /// <param name="startPushed">
        /// The pushed state start color.
        /// </param>
        /// <param name="startDisabled">
        /// The disabled state start color.
        /// </param>
        /// <param name="endNormal">
        /// The normal state end color.
        /// </param>
        /// <param name="endSelected">
        /// The selected state end color.
        /// </param>
        /// <param name="endHover">
        /// The hovered state end color.
        /// </param>
        /// <param name="endPushed">
        /// The pushed state end color.
        /// </param>
        /// <param name="endDisabled">
        /// The disabled state end color.
        /// </param>   
        public GradientColor(
            Color startNormal,
            Color startSelected,
            Color startChecked,
            Color startHovered,
            Color startPushed,
            Color startDisabled,
            Color endNormal,
            Color endSelected,
            Color endChecked,
            Color endHover,
            Color endPushed,
            Color endDisabled)
            : this(new SingleColor(startNormal, startSelected, startChecked, startHovered, startPushed, startDisabled),
                   new SingleColor(endNormal, endSelected, endChecked, endHover, endPushed, endDisabled))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GradientColor"/> class.
        /// </summary>
        /// <param name="start">
        /// The start color.
        /// </param>
        /// <param name="end">
        /// The end color.
        /// </param>
        public GradientColor(SingleColor start, SingleColor end)
        {
            // All Color overloads end here with two new SingleColor objects. One colour fills all
            // twelve slots, and (start, end) gives six each, disabled included. (start, end,
            // disabled) puts disabled at both ends and start or end elsewhere. The five- and
            // six-argument forms give both ends the same values, so the fill is flat, and the
            // five- and ten-argument forms copy selected into checked. Neither argument is checked
            // for null, and a null member makes the colour properties and Equals throw
            // NullReferenceException.
            _start = start;
            _end = end;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets a value indicating the start state color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The start state color.
        /// </value>
        [Browsable(false)]
        public SingleColor Start
        {
            // Hidden from the property grid by Browsable(false), so designers edit the per-state
            // properties, which reach the same objects. The returned instance is the live member,
            // and changes to it alter this gradient.
            get
            {
                return _start;
            }
        }

        /// <summary>
        /// Gets the end state color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The end state color.
        /// </value>
        [Browsable(false)]
        public SingleColor End
        {
            get
            {
                return _end;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the normal state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The normal state start color.
        /// </value>
        public Color NormalStart
        {
            get
            {
                return _start.Normal;
            }

            // Writes into the start member. If that SingleColor is shared with other gradients or
            // style slots, the change appears there too.
            set
            {
                _start.Normal = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the normal state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The normal state end color.
        /// </value>
        public Color NormalEnd
        {
            get
            {
                return _end.Normal;
            }

            set
            {
                _end.Normal = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the selected state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The selected state start color.
        /// </value>
        public Color SelectedStart
        {
            get
            {
                // Resolved through SingleColor, so when the start's selected field is Color.Empty
                // this returns NormalStart.
                return _start.Selected;
            }

            set
            {
                // Setting Color.Empty makes this state follow NormalStart again.
                _start.Selected = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the selected state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The selected state end color.
        /// </value>
        public Color SelectedEnd
        {
            get
            {
                return _end.Selected;
            }

            set
            {
                _end.Selected = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the checked state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The checked state start color.
        /// </value>
        public Color CheckedStart
        {
            get
            {
                return _start.Checked;
            }

            set
            {
                _start.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the checked state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The checked state end color.
        /// </value>
        public Color CheckedEnd
        {
            get
            {
                return _end.Checked;
            }

            set
            {
                _end.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the hovered state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The hovered state start color.
        /// </value>
        public Color HoveredStart
        {
            get
            {
                return _start.Hovered;
            }

            set
            {
                _start.Hovered = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the hovered state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The hovered state end color.
        /// </value>
        public Color HoveredEnd
        {
            get
            {
                return _end.Hovered;
            }

            set
            {
                _end.Hovered = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the pushed state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The pushed state start color.
        /// </value>
        public Color PushedStart
        {
            get
            {
                return _start.Pushed;
            }

            set
            {
                _start.Pushed = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the pushed state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The pushed state end color.
        /// </value>
        public Color PushedEnd
        {
            get
            {
                return _end.Pushed;
            }

            set
            {
                _end.Pushed = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the disabled state start color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The disabled state start color.
        /// </value>
        public Color DisabledStart
        {
            get
            {
                return _start.Disabled;
            }

            set
            {
                _start.Disabled = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the disabled state end color for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <value>
        /// The disabled state end color.
        /// </value>
        public Color DisabledEnd
        {
            get
            {
                return _end.Disabled;
            }

            set
            {
                _end.Disabled = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Tests whether two <see cref="GradientColor"/> are the same color.
        /// </summary>
        /// <param name="color1">
        /// The first <see cref="GradientColor"/> to test.
        /// </param>
        /// <param name="color2">
        /// The second <see cref="GradientColor"/> to test.
        /// </param>
        /// <returns>
        /// Flag that the two <see cref="GradientColor"/> is the same color.
        /// </returns>
        public static bool operator ==(GradientColor color1, GradientColor color2)
        {
            // The casts keep the null test a reference check. Two nulls are equal, and null never
            // equals an instance.
            if ((object)color1 == null)
            {
                return ((object)color2 == null);
            }

            return color1.Equals(color2);
        }

        /// <summary>
        /// Tests whether two <see cref="GradientColor"/> are different colors.
        /// </summary>
        /// <param name="color1">
        /// The first <see cref="GradientColor"/> to test.
        /// </param>
        /// <param name="color2">
        /// The second <see cref="GradientColor"/> to test.
        /// </param>
        /// <returns>
        /// Flag that the two <see cref="GradientColor"/> are different colors.
        /// </returns>
        public static bool operator !=(GradientColor color1, GradientColor color2)
        {
            return !(color1 == color2);
        }

        /// <summary>
        /// Specifies whether this <see cref="GradientColor"/> object has the same content as the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object to test.
        /// </param>
        /// <returns>
        /// Flag that the two objects are the same.
        /// </returns>
        public bool Equals(GradientColor obj)
        {
            // Delegates to SingleColor equality, which compares raw fields. A null start or end on
            // this instance throws NullReferenceException.
            return (object)obj != null && _start.Equals(obj._start) && _end.Equals(obj._end);
        }

        /// <summary>
        /// Specifies whether this <see cref="GradientColor"/> object has the same content as the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object to test.
        /// </param>
        /// <returns>
        /// Flag that the two objects are the same.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is GradientColor)
            {
                return Equals((GradientColor)obj);
            }

            // A non-gradient argument falls to the reference check, which is false for any object
            // other than this one, including null.
            return base.Equals(obj);
        }

        /// <summary>
        /// Computes the hash code for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this <see cref="GradientColor"/> object.
        /// </returns>
        public override int GetHashCode()
        {
            // Built from the same two members that Equals compares. Mutating either member through
            // a setter changes the hash, so a gradient should not be mutated while it is a key in
            // a hash-based collection.
            return HashCode.Combine(_start, _end);
        }

        /// <summary>
        /// Gets a string representation for this <see cref="GradientColor"/> object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this <see cref="GradientColor"/> object.
        /// </returns>
        public override string ToString()
        {
            // Shows the raw SingleColor fields of both ends, so unset states appear as
            // Color.Empty.
            return string.Format("Start={0} | End={1}", _start, _end);
        }

        #endregion
    }
}
