/*
 * Holds a selection color plus point and line symbol strings for five trace roles: source,
 * barrier, exclusion, results and solution. The constructor seeds every point member with
 * strings.DefaultPointSymbol and every line member with strings.DefaultLineSymbol. The two
 * read-only Default properties return those same source values and carry no DataMember, so they
 * are never written.
 */
using System.Drawing;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Configuration.Mobile
{
    [DataContract(Namespace = "http://configschemas.example/schemas/mobile/TraceConfiguration.xsd", Name = "TracingGraphicsConfiguration")]
    public class TracingGraphicsConfiguration
    {
        #region Properties

        /// <summary>
        /// New instances start with Color.Cyan.
        /// </summary>
        [DataMember(Order = 1)]
        public Color SelectionColor { get; set;}

        [DataMember(Order = 2)]
        public string SourcePoint { get; set;}

        [DataMember(Order = 3)]
        public string BarrierPoint { get; set;}

        [DataMember(Order = 4)]
        public string ExclusionPoint { get; set;}

        [DataMember(Order = 5)]
        public string ResultsPoint { get; set;}

        [DataMember(Order = 6)]
        public string SolutionPoint { get; set;}

        [DataMember(Order = 7)]
        public string SourceLine { get; set;}

        [DataMember(Order = 8)]
        public string BarrierLine { get; set;}

        [DataMember(Order = 9)]
        public string ExclusionLine { get; set;}

        [DataMember(Order = 10)]
        public string ResultsLine { get; set;}

        [DataMember(Order = 11)]
        public string SolutionLine { get; set;}

        /// <summary>
        /// Reads strings.DefaultPointSymbol again on each get, so it returns that source value
        /// rather than anything stored in the point members.
        /// </summary>
        public string DefaultMarkerSymbol { 
            get { 
                return strings.DefaultPointSymbol; 
            } 
        }

        public string DefaultLineSymbol { 
            get { 
                return strings.DefaultLineSymbol; 
            } 
        }
        #endregion

        #region Constructor
        public TracingGraphicsConfiguration()
        {
            SelectionColor = Color.Cyan;
            // Each default is read once into a local and shared by the five members of its kind,
            // so all five start equal; reassigning one later leaves the others unchanged.
            var markerSymbol = strings.DefaultPointSymbol;
            var lineSymbol = strings.DefaultLineSymbol;

            SourcePoint = markerSymbol;
            BarrierPoint = markerSymbol;
            ExclusionPoint = markerSymbol;
            ResultsPoint = markerSymbol;
            SolutionPoint = markerSymbol;

            SourceLine = lineSymbol;
            BarrierLine = lineSymbol;
            ExclusionLine = lineSymbol;
            ResultsLine = lineSymbol;
            SolutionLine = lineSymbol;

        }
        #endregion
    }
}
