/*
 * Settable data holder for an add-in file's details, including a Guid ID, a category and a sync
 * file state; it has no behavior of its own.
 */
using System;
using DRALAVO.Mims.Common.Model;

namespace DRALAVO.Mims.Common.Configuration
{
    public sealed class AddInMetadata
    {
        public Guid ID { get; set; }
        public String Name { get; set; }
        public String FileName { get; set; }
        public AddInCategory Category { get; set; }
        public String CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public String Version { get; set; }
        public Boolean CanDelete { get; set; }
        public String ImageSource { get; set; }
        public MimsSyncSetFileState FileState { get; set; }
    }
}
