/*
 * Describes, as DataContractSerializer data, which tables and fields an attribute viewer shows and
 * which graphics it uses. The root holds a list of tables, each table a list of fields plus a
 * map-tip field and an exclude flag, and an optional graphics block. All four contracts share one
 * XML namespace, so a document reads back only when its elements use that namespace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using DRALAVO.Common.Configuration;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
        [DataContract(Namespace = "http://soltevo.com/schemas/mobile/AttributeViewerConfiguration.xsd", Name = "AttributeViewerConfiguration")]
        public class AttributeViewerConfiguration
        {
            public AttributeViewerConfiguration()
            {
                // The empty list is only for objects built in code. DataContractSerializer does
                // not run constructors when reading, so a document without Tables leaves it null.
                Tables = new List<AttrViewTableConfiguration>();
            }

            [DataMember(Name = "Tables", Order = 1)] 
            public List<AttrViewTableConfiguration> Tables { get; set; }

            /// <summary>
            /// IsRequired=false lets a document omit Graphics, and the property then stays null.
            /// </summary>
            [DataMember(Name = "Graphics", Order = 2, IsRequired=false)]
            public AttrViewGraphicsConfiguration Graphics { get; set; }
        }

        [DataContract(Namespace = "http://soltevo.com/schemas/mobile/AttributeViewerConfiguration.xsd", Name = "Graphics")]
        public class AttrViewGraphicsConfiguration
        {
            [DataMember(Name = "ToolLineSymbol", Order = 1)]
            public string ToolLineSymbol { get; set; }

            [DataMember(Name = "SelectionViewType", Order = 2, IsRequired=false)]
            public string SelectionViewType { get; set; }
        }

        [DebuggerDisplay("{Name}")]
        [DataContract(Namespace = "http://soltevo.com/schemas/mobile/AttributeViewerConfiguration.xsd", Name = "Table")]
        public class AttrViewTableConfiguration
        {
            public AttrViewTableConfiguration()
            {
                this.Fields = new List<AttrViewFieldConfiguration>();
            }

            [DataMember(Name = "Name", Order = 1)]
            public string Name { get; set; }

            [DataMember(Name = "Fields", Order = 2, IsRequired = false)] 
            public List<AttrViewFieldConfiguration> Fields { get; set; }

            /// <summary>
            /// The XML element is MapTipField while the property is MapTipsField. The DataMember
            /// Name decides what is read and written.
            /// </summary>
            [DataMember(Name = "MapTipField", Order = 3, IsRequired = false)]
            public String MapTipsField { get; set; }

            /// <summary>
            /// Nullable, so a missing Exclude reads as null, which is distinct from an explicit
            /// false.
            /// </summary>
            [DataMember(Name = "Exclude", Order = 4, IsRequired = false)]
            public bool? Exclude { get; set; }
        }

        [DebuggerDisplay("{Name}")]
        [DataContract(Namespace = "http://soltevo.com/schemas/mobile/AttributeViewerConfiguration.xsd", Name = "Field")]
        public class AttrViewFieldConfiguration
        {
            [DataMember(Name = "Name", Order = 1)]
            public string Name { get; set; }

            [DataMember(Name = "DisplayName", Order = 2)]
            public string DisplayName { get; set; }
            
            [DataMember(Name = "Order", Order = 3)] 
            public int Order { get; set; }

            [DataMember(Name = "Exclude", Order = 4, IsRequired = false)] 
            public bool? Exclude { get; set; }
        } 
}
