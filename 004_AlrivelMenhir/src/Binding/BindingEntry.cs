/*
 * Links one property on a source object to one property on a target object and copies values
 * between them by reflection. The constructor subscribes to change notification on both sides:
 * PropertyChanged from IBindingPropertyChanged or INotifyPropertyChanged, otherwise a
 * "<Property>Changed" event, plus extra events named in the agent's EventMappings. Those handlers
 * call TransferSourceToTarget or TransferTargetToSource as Direction allows, and both go through
 * ExecuteTransfer, which may marshal onto the agent's SyncContext, then ExecuteTransferDirect,
 * which reads both values, consults BindingInfo and the optional delegates, and writes. Dispose
 * detaches the constructor's handlers, after which the public transfer methods throw
 * ObjectDisposedException.
 */
namespace Alrivel.Menhir.Binding {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Menhir.Base;
    using Menhir.Log;

    [System.Diagnostics.DebuggerDisplay("Source: {Source} | SourceProperty: {SourceProperty} | Target: {Target} | TargetProperty: {TargetProperty}")]
    public class BindingEntry : IDisposable {
        private bool _disposed;
        /// <summary>
        /// Resolved lazily by the SourcePropertyInfo and TargetPropertyInfo getters and cached for
        /// the entry's lifetime.
        /// </summary>
        PropertyInfo _sourcePropertyInfo;
        PropertyInfo _targetPropertyInfo;

        /// <summary>
        /// Handlers attached by reflection, keyed by event and kept so Dispose can detach them from
        /// the same object.
        /// </summary>
        Dictionary<EventInfo, Delegate> _commonTargetEvent;
        Dictionary<EventInfo, Delegate> _commonSourceEvent;

        public BindingEntry(object source, string sourceProperty, object target, string targetProperty, BindingAgent agent) : this(source, sourceProperty, target, targetProperty, BindingWay.Bidirectional, agent) {

        }

        /// <summary>
        /// agent may be null; then event mappings are ignored and transfers run on the calling
        /// thread.
        /// </summary>
        public BindingEntry(object source, string sourceProperty, object target, string targetProperty, BindingWay direction, BindingAgent agent) {
            if(source == null)
                throw new ArgumentException("source must not be null", nameof(source));
            if(target == null)
                throw new ArgumentException("target must not be null", nameof(target));
            if(string.IsNullOrEmpty(sourceProperty))
                throw new ArgumentException("sourceProperty must not be null or empty", nameof(sourceProperty));
            if(string.IsNullOrEmpty(targetProperty))
                throw new ArgumentException("targetProperty must not be null or empty", nameof(targetProperty));

            Source = source;
            Target = target;

            SourceProperty = sourceProperty;
            TargetProperty = targetProperty;

            Agent = agent;
            Direction = direction;

            // IBindingPropertyChanged is tested before INotifyPropertyChanged, so an object
            // implementing both is subscribed once; the fallback builds the event name from the
            // property, e.g. "Text" gives "TextChanged", and adds nothing if no such event exists.
            if(source is IBindingPropertyChanged bipcS)
                bipcS.PropertyChanged += Source_PropertyChanged;
            else if(source is INotifyPropertyChanged inpcS)
                inpcS.PropertyChanged += Source_PropertyChanged;
            else
                AddEventHandlerToDictionary(source, sourceProperty + "Changed", this, nameof(Source_Common_Changed), ref _commonSourceEvent);

            if(target is IBindingPropertyChanged bipcT)
                bipcT.PropertyChanged += Target_PropertyChanged;
            else if(target is INotifyPropertyChanged inpcT)
                inpcT.PropertyChanged += Target_PropertyChanged;

            else
                AddEventHandlerToDictionary(target, targetProperty + "Changed", this, nameof(Target_Common_Changed), ref _commonTargetEvent);

            if(Agent!=null && Agent.EventMappings != null && Agent.EventMappings.Count != 0) {
                // The mapping type must equal the object's runtime type exactly, so a mapping for
                // a base class does not apply to a derived object.
                foreach(BindingEventMapping em in Agent.EventMappings.Where(em => em.Type == source.GetType() && em.PropertyName == sourceProperty))
                    AddEventHandlerToDictionary(source, em.EventName, this, nameof(Source_Common_Changed), ref _commonSourceEvent);

                foreach(BindingEventMapping em in Agent.EventMappings.Where(em => em.Type == target.GetType() && em.PropertyName == targetProperty))
                    AddEventHandlerToDictionary(target, em.EventName, this, nameof(Target_Common_Changed), ref _commonTargetEvent);
            }

            // Direction is tested first, so only bidirectional entries resolve the source property
            // here, and a missing property makes construction throw. A read-only source property
            // turns the entry unidirectional, so target changes are never copied back.
            if(Direction == BindingWay.Bidirectional && !SourcePropertyInfo.CanWrite)
                Direction = BindingWay.Unidirectional;
        }

        ~BindingEntry() {
            Dispose(false);
        }

        /// <summary>
        /// Receives the transfer's BindingInfo before the transfer decision (BeforeTransferCall) or
        /// after the write (AfterTransferCall).
        /// </summary>
        public delegate void BindingManipulator(BindingInfo info);
        /// <summary>
        /// Returns the value to write in place of the one BindingInfo proposes.
        /// </summary>
        public delegate object ValueManipulator(BindingInfo info, Object value);
        /// <summary>
        /// Receives the value and performs the write itself instead of the property setter.
        /// </summary>
        public delegate void CallRedirector(BindingInfo info, Object value);
        /// <summary>
        /// Static, so one lock serializes the value exchange of every BindingEntry in the process;
        /// Monitor locks are reentrant, so a setter that triggers another transfer on the same
        /// thread does not block.
        /// </summary>
        static readonly object _padlock = new object();

        public BindingManipulator BeforeTransferCall { get; set; }
        public BindingManipulator AfterTransferCall { get; set; }

        public ValueManipulator SourceValueManipulator { get; set; }
        public ValueManipulator TargetValueManipulator { get; set; }

        public CallRedirector SourceCallRedirector { get; set; }
        public CallRedirector TargetCallRedirector { get; set; }

        public BindingAgent Agent { get; private set; }
        public BindingWay Direction { get; private set; }

        public object Source { get; private set; }
        public object Target { get; private set; }

        public string SourceProperty { get; private set; }
        public string TargetProperty { get; private set; }

        /// <summary>
        /// GetEvent finds public events only; the handler is a private instance method looked up by
        /// name, and Delegate.CreateDelegate throws if the event's delegate type cannot bind to its
        /// (object, EventArgs) signature. Returns false, adding nothing, when no event has that
        /// name; the dictionary is created on first use, which is why it is passed by ref.
        /// </summary>
        private static bool AddEventHandlerToDictionary(object value, string eventName, BindingEntry binding, string bindingHandlerMethodName, ref Dictionary<EventInfo, Delegate> eventDictionary) {
            EventInfo e = value.GetType().GetEvent(eventName);
            if (e!=null) {
                MethodInfo bindingMethod = binding.GetType().GetMethod(bindingHandlerMethodName, BindingFlags.Instance | BindingFlags.NonPublic);
                Delegate handler = Delegate.CreateDelegate(e.EventHandlerType, binding, bindingMethod);
                e.AddEventHandler(value, handler);

                if(eventDictionary == null) eventDictionary = new Dictionary<EventInfo, Delegate>();
                eventDictionary[e] = handler;
                return true;
            }
            return false;
        }

        public PropertyInfo SourcePropertyInfo {
            get {
                if(_sourcePropertyInfo == null) {
                    // GetProperty by name finds public properties only; on failure the message
                    // names the runtime class and the value of a readable Name property, else
                    // "???".
                    _sourcePropertyInfo = Source.GetType().GetProperty(SourceProperty);
                    if(_sourcePropertyInfo == null) {
                        var className = Source.GetType().Name;
                        var objName = "???";
                        var objNameProp = Source.GetType().GetProperty("Name");
                        if(objNameProp != null && objNameProp.CanRead) {
                            objName = objNameProp.GetValue(Source, null).ToString();
                        }

                        throw new Exception($"SourceProperty {SourceProperty} can't be found on {className} having name {objName}. Maybe its' not public.");
                    }
                }

                return _sourcePropertyInfo;
            }
        }

        public PropertyInfo TargetPropertyInfo {
            get {
                if(_targetPropertyInfo == null) {
                    _targetPropertyInfo = Target.GetType().GetProperty(TargetProperty);
                    if(_targetPropertyInfo == null) {
                        var className = Target.GetType().Name;
                        var objName = "???";
                        var objNameProp = Target.GetType().GetProperty("Name");
                        if(objNameProp != null && objNameProp.CanRead) {
                            objName = objNameProp.GetValue(Target, null).ToString();
                        }

                        throw new Exception($"TargetProperty {TargetProperty} can't be found on {className} having name {objName}. Maybe its' not public.");
                    }
                }

                return _targetPropertyInfo;
            }
        }

        #region IDisposable Members

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer path only sets _disposed; handlers are detached solely through Dispose().
        /// </summary>
        void Dispose(bool disposing) {
            if(!_disposed) {
                if(disposing) {
                    // Same interface test order as the constructor, so the handler detached is the
                    // one that was attached.
                    if(Source is IBindingPropertyChanged bipcS)
                        bipcS.PropertyChanged -= Source_PropertyChanged;
                    else if(Source is INotifyPropertyChanged inpcS)
                        inpcS.PropertyChanged -= Source_PropertyChanged;
                    if (_commonSourceEvent != null) {
                        foreach(KeyValuePair<EventInfo, Delegate> pair in _commonSourceEvent) {
                            pair.Key.RemoveEventHandler(Source, pair.Value);
                        }
                        _commonSourceEvent = null;
                    }

                    if(Target is IBindingPropertyChanged bipcT)
                        bipcT.PropertyChanged -= Target_PropertyChanged;
                    else if(Target is INotifyPropertyChanged inpcT)
                        inpcT.PropertyChanged -= Target_PropertyChanged;
                    if (_commonTargetEvent != null) {
                        foreach(KeyValuePair<EventInfo, Delegate> pair in _commonTargetEvent) {
                            pair.Key.RemoveEventHandler(Target, pair.Value);
                        }
                        _commonTargetEvent = null;
                    }
                }

                _disposed = true;
            }
        }
        #endregion

        public override int GetHashCode() {
            // Combines the same five values Equalality compares, so equal entries hash alike.
            return HashCode.Combine(Source, SourceProperty, Target, TargetProperty, Direction);
        }

        public override bool Equals(object obj) {
            return Equalality(this, obj);
        }

        public static bool operator ==(BindingEntry obj1, BindingEntry obj2) {
            return Equalality(obj1, obj2);
        }

        public static bool operator !=(BindingEntry obj1, BindingEntry obj2) {
            return !Equalality(obj1, obj2);
        }

        private static bool Equalality(object obj1, object obj2) {
            // If both are null, or both are same instance, return true.
            if(ReferenceEquals(obj1, obj2))
                return true;

            if(!(obj1 is BindingEntry be1))
                return false;

            if(!(obj2 is BindingEntry be2))
                return false;

            // Source and Target are typed object here, so == compares them by reference.
            return be1.Source == be2.Source && be1.SourceProperty == be2.SourceProperty && be1.Target == be2.Target && be1.TargetProperty == be2.TargetProperty && be1.Direction == be2.Direction;
        }

        /// <summary>
        /// Events found by name or mapping carry no property name, so any firing from Source
        /// triggers a transfer.
        /// </summary>
        void Source_Common_Changed(object sender, EventArgs e) {
            // Transfers on a disposed entry throw, so late events are dropped here.
            if(_disposed) return;
            if(sender == Source && Direction != BindingWay.ModelOnly)
                TransferSourceToTarget();
        }

        void Target_Common_Changed(object sender, EventArgs e) {
            if(_disposed) return;
            // Target changes copy back except for unidirectional bindings.
            if(sender == Target && Direction != BindingWay.Unidirectional)
                TransferTargetToSource();
        }

        void Source_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(_disposed) return;
            // Filters on the property name, so changes to other properties of the same object are
            // ignored.
            if(sender == Source && e.PropertyName == SourceProperty && Direction != BindingWay.ModelOnly)
                TransferSourceToTarget();
        }

        void Target_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(_disposed) return;
            if(sender == Target && e.PropertyName == TargetProperty && Direction != BindingWay.Unidirectional)
                TransferTargetToSource();
        }

        /// <summary>
        /// Success means a value was written or redirected; Failed that a property could not be
        /// read or written; NotNeeded that BindingInfo found nothing to transfer or a
        /// unidirectional entry was asked to write back; ShouldRemove that a disposed object or a
        /// vanished context thread was met.
        /// </summary>
        public enum TransferResult {
            Success,
            Failed,
            NotNeeded,
            ShouldRemove
        }

        public TransferResult TransferSourceToTarget() {
            return TransferSourceToTarget(true);
        }

        /// <summary>
        /// On Failed, one reverse transfer runs with transferBackOnFail false, so the two methods
        /// cannot bounce back and forth; e.g. a target property without a public setter fails, and
        /// the target's current value is copied into the source instead. ModelOnly is filtered by
        /// the event handlers and BindingAgent.Changed, not here.
        /// </summary>
        public TransferResult TransferSourceToTarget(bool transferBackOnFail) {
            if(_disposed)
                throw new ObjectDisposedException(nameof(BindingEntry));

            TransferResult result = ExecuteTransfer(Source, SourcePropertyInfo, Target, TargetPropertyInfo, TargetValueManipulator, TargetCallRedirector);

            if(transferBackOnFail && result == TransferResult.Failed)
                TransferTargetToSource(false);

            return result;
        }

        public TransferResult TransferTargetToSource() {
            return TransferTargetToSource(true);
        }

        public TransferResult TransferTargetToSource(bool transferBackOnFail) {
            if(_disposed)
                throw new ObjectDisposedException(nameof(BindingEntry));

            // Unidirectional bindings never write to the source.
            if(Direction == BindingWay.Unidirectional)
                return TransferResult.NotNeeded;

            // Roles are swapped, so SourceValueManipulator and SourceCallRedirector handle values
            // headed for the source.
            TransferResult result = ExecuteTransfer(Target, TargetPropertyInfo, Source, SourcePropertyInfo, SourceValueManipulator, SourceCallRedirector);

            if(transferBackOnFail && result == TransferResult.Failed)
                TransferSourceToTarget(false);

            return result;
        }

        TransferResult ExecuteTransfer(object source, PropertyInfo sourceInfo, object target, PropertyInfo targetInfo, ValueManipulator valueManipulator, CallRedirector callRedirector) {
            // Stays Failed only if the direct call is never reached; exceptions other than the
            // three caught propagate to the caller.
            TransferResult result = TransferResult.Failed;
            try {
                if(Agent != null && Agent.SyncContext != null) {
                    // Send runs the delegate on the context synchronously and waits, so result is
                    // set before this method returns.
                    Agent.SyncContext.Send(_ => { result = ExecuteTransferDirect(source, sourceInfo, target, targetInfo, valueManipulator, callRedirector); }, null);
                } else {
                    result = ExecuteTransferDirect(source, sourceInfo, target, targetInfo, valueManipulator, callRedirector);
                }
            } catch(ObjectDisposedException e) {
                // currently do nothing ignore
                TraceLog.IgnoreException(e);
                // An entry disposed meanwhile, or an accessor throwing ObjectDisposedException
                // directly, marks the entry for removal by the agent.
                result = TransferResult.ShouldRemove;
            } catch(InvalidAsynchronousStateException e) {
                // currently do nothing ignore
                TraceLog.IgnoreException(e);
                // Raised when the thread the context should run the call on no longer exists, so
                // the binding can no longer work.
                result = TransferResult.ShouldRemove;
            } catch(TargetInvocationException e) when (e.InnerException is ObjectDisposedException) {
                // currently do nothing ignore
                TraceLog.IgnoreException(e);
                // PropertyInfo.GetValue and SetValue wrap accessor exceptions in
                // TargetInvocationException, so a disposed source or target is recognized through
                // InnerException.
                result = TransferResult.ShouldRemove;
            }
            return result;
        }

        TransferResult ExecuteTransferDirect(object source, PropertyInfo sourceInfo, object target, PropertyInfo targetInfo, ValueManipulator valueManipulator, CallRedirector callRedirector) {
            if(_disposed)
                throw new ObjectDisposedException(nameof(BindingEntry));

            // CanWrite is also true for a non-public setter, so a public-setter check follows
            // inside the lock.
            if(!sourceInfo.CanRead || !targetInfo.CanRead || !targetInfo.CanWrite)
                return TransferResult.Failed;

            lock(_padlock) {
                // Both current values are read before BeforeTransferCall runs, so the hook sees
                // the state prior to the write.
                BindingInfo info = new BindingInfo(sourceInfo, sourceInfo.GetValue(source, null), targetInfo, targetInfo.GetValue(target, null));

                BeforeTransferCall?.Invoke(info);

                // BeforeTransferCall has already run with this same info object when MustTransfer
                // is tested.
                if(info.MustTransfer) {
                    // GetSetMethod() returns only a public setter, so a property with a non-public
                    // setter fails here although CanWrite passed.
                    if(targetInfo.GetSetMethod()==null)
                        return TransferResult.Failed;

                    object valueToTransfer = info.TransferValue;
                    if(valueManipulator != null) {
                        valueToTransfer = valueManipulator(info, valueToTransfer);
                    }
                    if(callRedirector != null) {
                        // A redirector replaces the setter call entirely; AfterTransferCall still
                        // runs and Success is reported.
                        callRedirector(info, valueToTransfer);
                    } else {
                        targetInfo.SetValue(target, valueToTransfer, null);
                    }
                    AfterTransferCall?.Invoke(info);
                    return TransferResult.Success;
                }

                // Returning inside the lock releases it on every path.
                return TransferResult.NotNeeded;
            }
        }
    }
}
