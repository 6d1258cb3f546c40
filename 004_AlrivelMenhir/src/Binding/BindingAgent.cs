/*
 * Keeps a list of BindingEntry objects that copy property values between pairs of objects, and
 * offers a manual change notice for objects that raise no events of their own. Each Add pushes the
 * source value to the target at once. Changed runs the matching transfers in either direction and
 * drops entries whose transfer reports ShouldRemove. Entries read EventMappings in their
 * constructor, so mappings must be in place before the entries they should affect are created,
 * while SyncContext is read again at each transfer.
 */
namespace Alrivel.Menhir.Binding {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.ComponentModel;

    using Menhir.Base;

    [System.Diagnostics.DebuggerDisplay("Agent Bindings: {Bindings.Count}")]
    public class BindingAgent : IDisposable {
        /// <summary>
        /// Entries compare by value (source, target, both property names and direction), so
        /// Contains and Remove on this list match an equal entry and not only the same instance.
        /// </summary>
        List<BindingEntry> _bindings = new List<BindingEntry>();
        private readonly List<BindingEventMapping> _eventMappings = new List<BindingEventMapping>();

        public BindingAgent() {
        }
        public BindingAgent(SynchronizationContext syncContext) : this() {
            SyncContext = syncContext;
        }

        /// <summary>
        /// The finalizer path only marks the agent disposed; entries are disposed solely through
        /// Dispose().
        /// </summary>
        ~BindingAgent() {
            Dispose(false);
        }

        bool _disposed;
        protected List<BindingEntry> Bindings { get { return _bindings; } }

        public List<BindingEventMapping> EventMappings { get { return _eventMappings; } }
        public SynchronizationContext SyncContext { get; set; }

        PropertyChangeBroker _propertyChanger;
        public PropertyChangeBroker PropertyChanger {
            get {
                // Created on first read and handed this agent.
                if(_propertyChanger == null)
                    _propertyChanger = new PropertyChangeBroker(this);

                return _propertyChanger;
            }
        }

        /// <summary>
        /// Occurs when a property on this object has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(bool disposing) {
            if(!_disposed) {
                if(disposing)
                    _bindings.ForEach(binding => binding.Dispose());

                _disposed = true;
            }
        }

        #endregion

        #region Add Methods
        /// <summary>
        /// Uses the bidirectional default; the entry itself downgrades to unidirectional when the
        /// source property cannot be written.
        /// </summary>
        public void Add(object source, string sourceProperty, object target, string targetProperty) {
            Add(new BindingEntry(source, sourceProperty, target, targetProperty, this));
        }

        public void Add(object source, string sourceProperty, object target, string targetProperty, BindingWay direction) {
            Add(new BindingEntry(source, sourceProperty, target, targetProperty, direction, this));
        }

        public void Add(object source, string sourceProperty, object target, string targetProperty, BindingWay direction, BindingEntry.ValueManipulator sourceValueManipulator, BindingEntry.ValueManipulator targetValueManipulator, BindingEntry.CallRedirector sourceCallRedirector, BindingEntry.CallRedirector targetCallRedirector, BindingEntry.BindingManipulator beforeTransferCall, BindingEntry.BindingManipulator afterTransferCall) {
            // The delegate properties are set after the entry constructor has subscribed to change
            // events but before Add runs the first transfer, so that transfer already uses them.
            Add(new BindingEntry(source, sourceProperty, target, targetProperty, direction, this) { SourceValueManipulator=sourceValueManipulator, TargetValueManipulator=targetValueManipulator, SourceCallRedirector=sourceCallRedirector, TargetCallRedirector=targetCallRedirector, BeforeTransferCall=beforeTransferCall, AfterTransferCall=afterTransferCall });
        }

        public void Add(BindingEntry entry) {
            // An equal entry already present is taken out and the new one appended, so the list
            // holds at most one entry per source, target, property pair and direction.
            if(_bindings.Contains(entry))
                _bindings.Remove(entry);

            _bindings.Add(entry);

            // If this first push fails, the entry tries copying target back to source instead.
            entry.TransferSourceToTarget();
        }
        #endregion

        #region Remove Methods

        public void Clear() {
            _bindings.ForEach(binding => binding.Dispose());
            _bindings.Clear();
        }

        public void Remove(BindingEntry entry) {
            if(_bindings.Contains(entry))
                _bindings.Remove(entry);
        }

        public void Remove(object source, string sourceProperty, object target, string targetProperty) {
            // FindAll returns a separate list, so removing from _bindings inside the loop does not
            // disturb the enumeration.
            foreach(BindingEntry binding in _bindings.FindAll(binding => binding.Source == source && binding.SourceProperty == sourceProperty && binding.Target == target && binding.TargetProperty == targetProperty)) {
                binding.Dispose();
                _bindings.Remove(binding);
            }
        }

        public void Remove(object entry, string entryProperty) {
            // && binds tighter than ||, so this matches entries where entry is the source with
            // that property, or the target with that property.
            foreach(BindingEntry binding in _bindings.FindAll(binding => binding.Source == entry && binding.SourceProperty == entryProperty || binding.Target == entry && binding.TargetProperty == entryProperty)) {
                binding.Dispose();
                _bindings.Remove(binding);
            }
        }

        public void Remove(object entry) {
            foreach(BindingEntry binding in _bindings.FindAll(binding => binding.Source == entry || binding.Target == entry)) {
                binding.Dispose();
                _bindings.Remove(binding);
            }
        }

        #endregion

        public bool Contains(object source, string sourceProperty, object target, string targetProperty) {
            // Compares source and target by reference and ignores direction, unlike the entry
            // equality used by Add.
            return _bindings.FindAll(binding => binding.Source == source && binding.SourceProperty == sourceProperty && binding.Target == target && binding.TargetProperty == targetProperty).Count != 0;
        }

        /// <summary>
        /// Manual change notice. Copies source to target where entry is the source (except for
        /// model-only bindings), and copies back where entry is the target (except for
        /// unidirectional bindings).
        /// </summary>
        public void Changed(object entry, string entryProperty) {
            // ModelOnly bindings are skipped, so a change notice on their source never reaches the
            // target.
            List<BindingEntry> bindings = _bindings.FindAll(binding => binding.Source == entry && binding.SourceProperty == entryProperty && binding.Direction != BindingWay.ModelOnly);
            if(bindings.Count!=0) {
                // The FindAll copy lets ExecuteAndEvaluateBindingFunction remove from _bindings
                // while this loop runs.
                bindings.ForEach(binding => ExecuteAndEvaluateBindingFunction(binding, binding.TransferSourceToTarget));
            }

            List<BindingEntry> bidirecetionalbindings = _bindings.FindAll(binding => binding.Target == entry && binding.TargetProperty == entryProperty && binding.Direction != BindingWay.Unidirectional);
            if(bidirecetionalbindings.Count!=0) {
                bidirecetionalbindings.ForEach(binding => ExecuteAndEvaluateBindingFunction(binding, binding.TransferTargetToSource));
            }

            // Raised after all transfers, with entry as sender rather than this agent.
            OnPropertyChanged(entry, entryProperty);
        }

        private void ExecuteAndEvaluateBindingFunction(BindingEntry binding, Func<BindingEntry.TransferResult> bindingFunc) {
            // ShouldRemove comes from ExecuteTransfer after it catches disposal-related
            // exceptions.
            if(bindingFunc() == BindingEntry.TransferResult.ShouldRemove) {
                _bindings.Remove(binding);
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="entryProperty">The entry property.</param>
        protected virtual void OnPropertyChanged(object entry, string entryProperty) {
            PropertyChanged?.Invoke(entry, new PropertyChangedEventArgs(entryProperty));
        }
    }
}
