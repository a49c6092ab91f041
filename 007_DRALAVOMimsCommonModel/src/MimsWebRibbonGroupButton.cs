using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  Association table between Buttons and Tools
    /// </summary>
    [Table("MimsWebRibbonGroupButtons")]
    public class MimsWebRibbonGroupButton
    {
        public Guid ID { get; set; }

        public Guid GroupID { get; set; }

        /// <summary>
        /// Pairs with the MimsWebRibbonButtonTool navigation below.
        /// </summary>
        public Guid ButtonID { get; set; }

        /// <summary>
        /// Orders buttons within one group; nothing forces the values to be unique.
        /// </summary>
        public int Sequence { get; set; }

        public virtual MimsWebRibbonButtonTool MimsWebRibbonButtonTool { get; set; }

        public virtual MimsWebRibbonGroup MimsWebRibbonGroup { get; set; }
    }
}
