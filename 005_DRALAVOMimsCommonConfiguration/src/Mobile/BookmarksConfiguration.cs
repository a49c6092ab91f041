/*
 * Holds a list of map bookmarks. Each has a name, a description and a rectangular extent given by
 * four edges and an integer WKID, serialized with DataContractSerializer in the order Name,
 * Description, Extent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/BookmarksConfiguration.xsd", Name="BookmarksConfiguration")]
    public class BookmarksConfiguration
    {
        public BookmarksConfiguration()
        {
            Bookmarks = new List<BookmarksConfigurationBookmark>();
        }

        [DataMember(Order = 1)]
        public List<BookmarksConfigurationBookmark> Bookmarks { get; set; }
    }

    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/BookmarksConfiguration.xsd", Name="Bookmark")]
    public class BookmarksConfigurationBookmark
    {
        public BookmarksConfigurationBookmark()
        {
            // Extent starts non-null only for bookmarks made in code, because deserialization does
            // not run this constructor.
            Extent = new BookmarksConfigurationExtent();
        }

        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string Description { get; set; }

        [DataMember(Order = 3)]
        public BookmarksConfigurationExtent Extent { get; set; }
    }

    /// <summary>
    /// The contract is named Tool, but that only sets its XML type name. The element name inside a
    /// bookmark comes from the Extent property.
    /// </summary>
    [DataContract(Namespace = "http://soltevo.com/schemas/mobile/BookmarksConfiguration.xsd", Name="Tool")]
    public class BookmarksConfigurationExtent
    {
        public BookmarksConfigurationExtent() { }

        public BookmarksConfigurationExtent(double left, double right, double top, double bottom, int wkid)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            WKID = wkid;
        }

        [DataMember(Order = 1)]
        public double Left { get; set; }

        [DataMember(Order = 2)]
        public double Right { get; set; }

        [DataMember(Order = 3)]
        public double Top { get; set; }

        [DataMember(Order = 4)]
        public double Bottom { get; set; }

        [DataMember(Order = 5)]
        public int WKID { get; set; }
    }
}
