/*
 * Maps MimsUsers rows with name, contact fields and an active flag, plus collections for
 * configuration groups, schedules, job links and role assignments; the first three start as empty
 * sets through property initializers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    [Table("MimsUsers")]
    public class MimsUser
    {
        public virtual ICollection<MimsConfigurationGroupUser> MimsConfigurationGroupUsers { get; set; } = new HashSet<MimsConfigurationGroupUser>();

        public virtual ICollection<MimsScheduledJob> MimsScheduledJobs { get; set; } = new HashSet<MimsScheduledJob>();

        public virtual ICollection<MimsJobUser> MimsJobUsers { get; set; } = new HashSet<MimsJobUser>();

        public MimsUser()
        {
            
        }

        [Key]
        [Column("UserID")]
        public Guid ID { get; set; }

        [Column("UserName")]
        [StringLength(100)]
        public String Name { get; set; }

        public Boolean Active { get; set; }

        /// <summary>
        /// Computed on each read. LastName "Lee" with FirstName "Sam" gives "Lee, Sam"; a null or
        /// empty LastName gives just FirstName, and both null give an empty string.
        /// </summary>
        public String DisplayName
        {
            get
            {
                return (String.IsNullOrEmpty(LastName) ? "" : LastName + ", ") + FirstName;
            }
        }

        public String Email { get; set; }

        public String FirstName { get; set; }

        public String LastName { get; set; }

        public String Phone { get; set; }

        [StringLength(250)]
        public String ExternalID { get; set; }

        /// <summary>
        /// Has no initializer, so it is null on a new instance until it is assigned.
        /// </summary>
        public virtual ICollection<MimsRoleAssignment> RoleAssignments { get; set; } 
    }
}
