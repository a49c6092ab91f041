/*
 * Plain data holder for a named value with a description and a Guid identifier.
 */
using System;

namespace DRALAVO.Mims.Common.Model
{
    public class Item
    {
        public string Description { get; set; }
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
