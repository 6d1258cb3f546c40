/*
 * Lets tab pages be hidden and shown again in their first order. MemorizeTabPagePositions records
 * each page's index, and SetPageVisability removes a page or reinserts it before the first visible
 * page with a later recorded index.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Container {
    public class ExtendedTabControl : TabControl {
        protected Dictionary<TabPage, int> _positions = new Dictionary<TabPage, int>();

        public bool HasMemorizedTabPagePositions { get { return _positions.Count > 0; } }

        public void MemorizeTabPagePositions() {
            _positions.Clear();

            for (int i = 0; i < TabPages.Count; i++) {
                _positions.Add(TabPages[i], i);
            }
        }

        public void SetPageVisability(TabPage page, bool visible) {
            if (visible && !TabPages.Contains(page)) {
                // Need to insert. Find the correct position.
                int targetIndex = _positions[page];
                // The shown page and every visible page must have been memorized, or the lookup
                // throws. Example: A, B and C are memorized as 0, 1 and 2, and B is hidden.
                // Showing B finds C (2 > 1) at index 1 and inserts B there.
                foreach (TabPage tabPage in TabPages) {
                    if (_positions[tabPage] > targetIndex) {
                        targetIndex = TabPages.IndexOf(tabPage);
                        break;
                    }
                }
                // If no visible page has a later recorded index, the recorded index can exceed the
                // page count, so the page is appended instead.
                if (targetIndex > TabPages.Count)
                    targetIndex = TabPages.Count;

                TabPages.Insert(targetIndex, page);
            } else if (!visible && TabPages.Contains(page)) {
                TabPages.Remove(page);
            }
        }
    }
}
