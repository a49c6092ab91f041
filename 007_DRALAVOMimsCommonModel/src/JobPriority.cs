/*
 * Holds a job priority option with a number for ordering; the debugger shows each instance by its
 * Value.
 */
using System;
using System.Diagnostics;

namespace DRALAVO.Mims.Common.Model
{
    [DebuggerDisplay("{Value}")]
    public class JobPriority
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int Order { get; set; }
    }
}
