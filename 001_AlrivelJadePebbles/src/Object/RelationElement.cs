/*
 * Links two drawing elements with a line from the middle of the first to the middle of the second.
 * While the elements are set, Location and Size come from their current middles, so the line
 * follows them; otherwise the stored base values are used. Only the Guid ids go to XML.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace Alrivel.Jade.Pebbles.Object
{
    //Contains a relation between 2 elements. The location of this
    //element is set equal to the first element.

    public class RelationElement : LineElement
    {
        [NonSerialized]
        protected DrawingElement _element1 = null; // The 1st element
        [NonSerialized]
        protected DrawingElement _element2 = null; // The 2nd element
        [NonSerialized]
        protected Guid _element1Id = Guid.Empty;
        [NonSerialized]
        protected Guid _element2Id = Guid.Empty;

        [Browsable(false), XmlIgnore]
        public DrawingElement Element1
        {
            get { return _element1; }
            set
            {
                // Assigning an element also stores its id and its current middle as the fallback
                // location. Assigning null clears only the reference and keeps the old id and
                // location.
                _element1 = value;

                if (value != null)
                {
                    _element1Id = value.Id;
                    _location = value.Middle;
                }
            }
        }

        [Browsable(false)]
        public Guid Element1Id
        {
            get { return _element1Id; }
            set
            {
                // Setting an id does not change the referenced element, so the id and the
                // reference can disagree until an element is assigned.
                _element1Id = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public DrawingElement Element2
        {
            get { return _element2; }
            set
            {
                _element2 = value;

                if (value != null)
                {
                    _element2Id = value.Id;
                }
            }
        }

        [Browsable(false)]
        public Guid Element2Id
        {
            get { return _element2Id; }
            set
            {
                _element2Id = value;
            }
        }

        [Browsable(false)]
        public override Point Location
        {
            get
            {
                if (_element1 != null)
                    return _element1.Middle;
                else
                    return base.Location;
            }
        }

        [Browsable(false)]
        public override Size Size
        {
            get
            {
                // Returns the signed difference of the two middles. Going from (10, 20) to (50, 5)
                // gives (40, -15), which LineElement normalizes for selection.
                if (_element1 != null && _element2 != null)
                    return new Size(_element2.Middle.X - _element1.Middle.X,
                                           _element2.Middle.Y - _element1.Middle.Y);
                else
                    return base.Size;
            }
        }

        [XmlIgnore]
        private Boolean HasBothElements
        {
            get
            {
                if (_element1 != null && _element2 != null)
                    return true;
                else
                    return false;
            }
        }

        public RelationElement()
        {
            _name = "Relation";
        }

        /// <summary>
        /// Assigns the fields directly and bypasses the setters, so both ids stay Guid.Empty and
        /// the stored location is unchanged.
        /// </summary>
        public RelationElement(DrawingElement element1, DrawingElement element2)
        {
            _name = "Relation";
            _element1 = element1;
            _element2 = element2;
        }

        /// <summary>
        /// Always returns false, so a click never picks a relation.
        /// </summary>
        public override bool HitTest(Point p)
        {
            return false;
        }

    }//end class
}//end namespace
