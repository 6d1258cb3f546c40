/*
 * Swallows chosen window messages aimed at a control and its descendants. The constructor walks
 * the control tree once and records window handles, skipping controls whose exact type is listed
 * as an exception. Filtering only takes effect after Register adds the filter to the application's
 * message loop, and UnRegister removes it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Utils
{
    public class MessageFilterSupresser : IMessageFilter
    {
        private bool _isRegistered;
        private List<IntPtr> _handles = new List<IntPtr>();
        private List<int> _suppressingMessages = new List<int>();
        /// <summary>
        /// These defaults are replaced by the constructor arguments, so the lists passed in are
        /// shared with the caller.
        /// </summary>
        private List<Type> _typeExceptions = new List<Type>();

        public MessageFilterSupresser(Control master, List<int> suppressingMessages)
            : this(master, suppressingMessages, new List<Type>())
        {
        }

        public MessageFilterSupresser(Control master, List<int> suppressingMessages, List<Type> typeExceptions)
        {
            this._typeExceptions = typeExceptions;
            this._suppressingMessages = suppressingMessages;
            // Only controls present at construction are recorded; handles of controls added later
            // are not covered.
            this.RegisterControlHandles(master);
        }

        public void Register()
        {
            Application.AddMessageFilter(this);
            this._isRegistered = true;
        }

        public void UnRegister()
        {
            if (this._isRegistered)
            {
                Application.RemoveMessageFilter(this);
            }
        }

        protected void RegisterControlHandles(Control master)
        {
            // Skipping handles already recorded keeps each one in the list at most once.
            if (master != null && master.Handle != IntPtr.Zero && !this._handles.Contains(master.Handle))
            {
                // An excepted type's own handle is left out, but its children are still walked and
                // can be suppressed.
                if (!this._typeExceptions.Contains(master.GetType()))
                {
                    this._handles.Add(master.Handle);
                }

                if (master.HasChildren)
                {
                    foreach (Control child in master.Controls)
                    {
                        this.RegisterControlHandles(child);
                    }
                }
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Returning true removes the message before it is dispatched, so only listed messages
            // sent to recorded handles are dropped.
            return m.HWnd != IntPtr.Zero && this._handles.Contains(m.HWnd) && this._suppressingMessages.Contains(m.Msg);
        }
    }
}
