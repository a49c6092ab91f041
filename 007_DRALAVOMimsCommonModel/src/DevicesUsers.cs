/*
 * Carries a sequence of devices and a sequence of users together as one object.
 */
using System.Collections.Generic;

namespace DRALAVO.Mims.Common.Model
{
    public class DevicesUsers
    {
        public IEnumerable<MimsDevice> Devices { get; set; }
        public IEnumerable<MimsUser> Users { get; set; }
    }
}
