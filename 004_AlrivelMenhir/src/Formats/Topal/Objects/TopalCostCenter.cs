/*
 * Holds one cost center with code, name, comment, three bool flags, start and end dates, and int
 * parentId and groupId values. It also carries a list of TopalMethod entries, which is not created
 * here and so stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alrivel.Menhir.Formats.Topal.Objects
{
    [DebuggerDisplay("TopalCostCenter: {id} -> {name}")]
    public class TopalCostCenter
        : ITopalObject<int>
    {
        public int id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string comment { get; set; }
        public bool isGroup { get; set; }
        public bool isProject { get; set; }
        public bool isInactive { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public int parentId { get; set; }
        public int groupId { get; set; }
        public List<TopalMethod> methods { get; set; }
    }
}
