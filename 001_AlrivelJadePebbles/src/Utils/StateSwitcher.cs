using System;

namespace Alrivel.Jade.Pebbles.Utils
{
    /// <summary>
    /// Flips a shared SwitchValue for the lifetime of a using scope and flips it back on Dispose.
    /// </summary>
    public class StateSwitcher : IDisposable
    {
        #region SwitchValue (nested class)

        /// <summary>
        /// A wrapper for a <see cref="bool"/> state value.
        /// </summary>
        public class SwitchValue
        {
            /// <summary>
            /// Value checked/set at start/end of scope.
            /// </summary>
            /// <value>Is the switcher active?</value>
            public bool Active { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="SwitchValue"/> class with <see cref="Active"/> initial value <c>false</c>.
            /// </summary>
            public SwitchValue() : this(false) { }

            /// <summary>
            /// Initializes a new instance of the <see cref="SwitchValue"/> class with the given <see cref="Active"/> initial value.
            /// </summary>
            /// <param name="initialValue">Initial active value</param>
            public SwitchValue(bool initialValue)
            {
                Active = initialValue;
            }
        }

        #endregion

        private bool _disposed;

        private readonly SwitchValue _state;

        /// <summary>
        /// Initializes a new instance of the <see cref="StateSwitcher"/> class for a state scope.
        /// </summary>
        /// <param name="state">The state to switch</param>
        public StateSwitcher(SwitchValue state)
        {
            // A null state throws in the constructor, on the first flip.
            _state = state;
            // This toggles rather than setting true. Nesting on one SwitchValue therefore
            // alternates: from false, the outer scope sees true and an inner scope sees false
            // until it ends.
            Switch();     // switch on
        }

        /// <summary>
        /// The finalizer only marks the instance disposed and never flips the state back. Only an
        /// explicit Dispose restores it.
        /// </summary>
        ~StateSwitcher()
        {
            Dispose(false);
        }

        /// <summary>
        /// Gets the <see cref="SwitchValue.Active"/> value of the <see cref="SwitchValue"/> instance.
        /// </summary>
        /// <value>Is the switcher active?</value>
        public bool State { get { return _state.Active; } }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose does nothing, so the state is flipped back at most once.
            if(!_disposed)
            {
                if(disposing)
                    Switch();   // switch off
                _disposed = true;
            }
        }

        #endregion

        private void Switch()
        {
            _state.Active = (! _state.Active);
        }
    }
}
