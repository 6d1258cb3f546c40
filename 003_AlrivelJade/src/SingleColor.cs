namespace Alrivel.Jade
{
    using System;
    using System.Drawing;

    using Alrivel.Jade.Design;

    using TypeConverter = System.ComponentModel.TypeConverterAttribute;
    using DesignerSerializer = System.ComponentModel.Design.Serialization.DesignerSerializerAttribute;

    /// <summary>
    /// Represents the value of a single Jade style.
    /// </summary>
    [TypeConverter(typeof(SingleColorExpandableObjectConverter))]
    [DesignerSerializer("Alrivel.Jade.Design.SingleColorCodeDomSerializer", typeof(System.ComponentModel.Design.Serialization.CodeDomSerializer))]
    public class SingleColor
    {
        #region Static fields

        /// <summary>
        /// Represents an empty style value.
        /// </summary>
        public static readonly SingleColor Empty = new SingleColor(Color.Empty);

        #endregion

        #region Instance fields

        /// <summary>
        /// Raw per-state colours. Color.Empty in any field other than _normal means unset, and the
        /// getter for that state then returns _normal. Equality, hashing and ToString use these raw
        /// fields, not the resolved values.
        /// </summary>
        private Color _normal;
        private Color _selected;
        private Color _checked;
        private Color _hovered;
        private Color _pushed;
        private Color _disabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleColor"/> class.
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        public SingleColor(Color color)
            : this(color, color, color, color, color, color)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleColor"/> class.
        /// </summary>
        /// <param name="color">
        /// The color.
        /// </param>
        /// <param name="disabled">
        /// The disabled state color.
        /// </param>
        public SingleColor(Color color, Color disabled)
            : this(color, color, color, color, color, disabled)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleColor"/> class.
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
        public SingleColor(Color normal, Color selected, Color hovered, Color pushed, Color disabled)
            : this(normal, selected, selected, hovered, pushed, disabled)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleColor"/> class.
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
        public SingleColor(Color normal, Color selected, Color @checked, Color hovered, Color pushed, Color disabled)
        {
            // Stored exactly as passed. The five-argument constructor passes selected twice, so
            // checked copies selected, and the one- and two-argument forms repeat one colour
            // across the states.
            _normal = normal;
            _selected = selected;
            _checked = @checked;
            _hovered = hovered;
            _pushed = pushed;
            _disabled = disabled;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating the normal state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The normal state color.
        /// </value>
        public Color Normal
        {
            // Normal has no fallback. If it is Color.Empty, every unset state also resolves to
            // Color.Empty, as in SingleColor.Empty.
            get
            {
                return _normal;
            }

            set
            {
                _normal = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the selected state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The selected state color.
        /// </value>
        public Color Selected
        {
            get
            {
                // Only Color.Empty counts as unset. Color.Transparent and Color.FromArgb(0, 0, 0,
                // 0) compare unequal to Color.Empty under Color's equality, so they are returned
                // as stored.
                return (_selected != Color.Empty) ? _selected : _normal;
            }

            set
            {
                // Assigning Color.Empty clears the state so it follows Normal again.
                _selected = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the checked state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The checked state color.
        /// </value>
        public Color Checked
        {
            get
            {
                return (_checked != Color.Empty) ? _checked : _normal;
            }

            set
            {
                _checked = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the hovered state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The hovered state color.
        /// </value>
        public Color Hovered
        {
            get
            {
                return (_hovered != Color.Empty) ? _hovered : _normal;
            }

            set
            {
                _hovered = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the pushed state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The pushed state color.
        /// </value>
        public Color Pushed
        {
            get
            {
                return (_pushed != Color.Empty) ? _pushed : _normal;
            }

            set
            {
                _pushed = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the disabled state color for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <value>
        /// The disabled state color.
        /// </value>
        public Color Disabled
        {
            get
            {
                return (_disabled != Color.Empty) ? _disabled : _normal;
            }

            set
            {
                _disabled = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Tests whether two <see cref="SingleColor"/> are the same color.
        /// </summary>
        /// <param name="obj1">
        /// The first <see cref="SingleColor"/> to test.
        /// </param>
        /// <param name="obj2">
        /// The second <see cref="SingleColor"/> to test.
        /// </param>
        /// <returns>
        /// Flag that the two <see cref="SingleColor"/> is the same color.
        /// </returns>
        public static bool operator ==(SingleColor obj1, SingleColor obj2)
        {
            return Equalality(obj1, obj2);
        }

        /// <summary>
        /// Tests whether two <see cref="SingleColor"/> are different colors.
        /// </summary>
        /// <param name="obj1">
        /// The first <see cref="SingleColor"/> to test.
        /// </param>
        /// <param name="obj2">
        /// The second <see cref="SingleColor"/> to test.
        /// </param>
        /// <returns>
        /// Flag that the two <see cref="SingleColor"/> are different colors.
        /// </returns>
        public static bool operator !=(SingleColor obj1, SingleColor obj2)
        {
            return !Equalality(obj1, obj2);
        }

        /// <summary>
        /// Specifies whether this <see cref="SingleColor"/> object has the same content as the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object to test.
        /// </param>
        /// <returns>
        /// Flag that the two objects are the same.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equalality(this, obj);
        }

        /// <summary>
        /// Computes the hash code for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this <see cref="SingleColor"/> object.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the raw fields, matching Equalality. Six equal fields cancel in pairs under
            // XOR, so new SingleColor(Color.Red) hashes to 0, as does any instance built from one
            // colour. The value changes when a setter runs, so an instance should not be mutated
            // while it is a key in a hash-based collection.
            return _normal.GetHashCode() ^
                   _selected.GetHashCode() ^
                   _checked.GetHashCode() ^
                   _hovered.GetHashCode() ^
                   _pushed.GetHashCode() ^
                   _disabled.GetHashCode();
        }

        /// <summary>
        /// Gets a string representation for this <see cref="SingleColor"/> object.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this <see cref="SingleColor"/> object.
        /// </returns>
        public override string ToString()
        {
            // Prints raw fields, so an unset state shows as Color.Empty. The checked colour is not
            // part of the output.
            return string.Format("N={0} | S={1} | H={2} | P={3} | D={4}", _normal, _selected, _hovered, _pushed, _disabled);
        }

        #endregion

        #region Private methods

        private static bool Equalality(object obj1, object obj2)
        {
            // Both parameters are typed object, so this is a reference check that does not
            // re-enter operator ==. It also makes two nulls equal.
            if (obj1 == obj2)
            {
                return true;
            }

            SingleColor o1 = obj1 as SingleColor;

            // The cast keeps this a reference comparison instead of calling the overloaded
            // operator.
            if ((object)o1 == null)
            {
                return false;
            }

            SingleColor o2 = obj2 as SingleColor;

            if ((object)o2 == null)
            {
                return false;
            }

            // Compares raw fields, not resolved ones. new SingleColor(Color.Red) and new
            // SingleColor(Color.Red, Color.Empty, Color.Empty, Color.Empty, Color.Empty,
            // Color.Empty) report Red for every state yet are not equal.
            return o1._normal == o2._normal &&
                   o1._selected == o2._selected &&
                   o1._checked == o2._checked &&
                   o1._hovered == o2._hovered &&
                   o1._pushed == o2._pushed &&
                   o1._disabled == o2._disabled;
        }

        #endregion
    }
}
