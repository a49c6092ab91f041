using System;

namespace DRALAVO.Mims.Common.Configuration
{
    /// <summary>
    /// Marks the class as an AddIn
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class AddInAttribute : Attribute
    {
        /// <summary>
        /// Takes no arguments; applying it to a class is the whole marker, and derived classes
        /// carry it too.
        /// </summary>
        public AddInAttribute()
        {
        }
    }
}
