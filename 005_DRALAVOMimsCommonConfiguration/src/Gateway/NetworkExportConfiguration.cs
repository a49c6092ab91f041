/*
 * Describes a network export job that round-trips through XML with DataContractSerializer. The
 * root holds a list of networks, each pairing a source with an output name; the source gives the
 * snapshot, network name, type, trace weight and weight-processor plugins named by assembly and
 * type. Deserialize(string) opens the file and passes the stream to Deserialize(Stream), while
 * Serialize writes an indented document to a path. The classes also carry XmlSerializer
 * attributes, which DataContractSerializer ignores; the element names in both sets agree, e.g.
 * list items are Network and WeightProcessor and TypeName is written as Type.
 */
using System;

using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace DRALAVO.Mims.Common.Configuration.Gateway
{
    #region Classes

    [Serializable()]
    [XmlType("NetworkExportConfiguration", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    [XmlRoot(Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd", IsNullable = false)]
    [DataContract(Name = "NetworkExportConfiguration", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    public class NetworkExportConfiguration
    {
        #region Constructors

        public NetworkExportConfiguration()
        {
            // Only direct construction gets this empty list; DataContractSerializer creates
            // objects without running constructors, so a file lacking a Networks element yields
            // null.
            this.Networks = new List<NetworkElement>();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// <para>Gets or sets the <seealso cref="Networks"/>.</para>
        /// </summary>
        [XmlArray("Networks")]
        [XmlArrayItem("Network", IsNullable = false)]
        [DataMember(Order = 1)]
        public List<NetworkElement> Networks
        {
            get;
            set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads one configuration from the stream's current position and leaves the stream open
        /// for the caller to dispose. ReadObject throws SerializationException when the root
        /// element, or a required member such as Source or Output, is missing; its object result is
        /// narrowed with an as-cast.
        /// </summary>
        public static NetworkExportConfiguration Deserialize(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            var serializer = new DataContractSerializer(typeof(NetworkExportConfiguration));
            return serializer.ReadObject(stream) as NetworkExportConfiguration;
        }

        /// <summary>
        /// An empty name is rejected like null, with ArgumentNullException, and file errors from
        /// File.OpenRead propagate. The stream is closed after reading because the returned object
        /// no longer depends on it.
        /// </summary>
        public static NetworkExportConfiguration Deserialize(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            using (Stream stream = File.OpenRead(fileName))
            {
                return NetworkExportConfiguration.Deserialize(stream);
            }
        }

        /// <summary>
        /// <para>Serializes the <see cref="NetworkExportConfiguration"/> object to the specified file path.</para>
        /// </summary>
        /// <param name="filePath">The file path to be used to serialize this instance of <see cref="NetworkExportConfiguration"/>.</param>
        public void Serialize(string filePath)
        {
            // Without this setting XmlWriter emits no line breaks or indentation, so the whole
            // document would sit on one line.
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Indent = true;

            // Creating the writer from a path creates or overwrites the file; disposing the writer
            // flushes it, so the file is complete only after the using block ends.
            using (XmlWriter writer = XmlWriter.Create(filePath, writerSettings))
            {
                var contractSerializer = new DataContractSerializer(this.GetType());
                contractSerializer.WriteObject(writer, this);
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// Identifies one network to export by snapshot, network name, integer type and trace weight
    /// string, plus the weight processors to apply. The four scalar members are IsRequired, so a
    /// document missing any of them fails to read.
    /// </summary>
    [Serializable()]
    [XmlType("NetworkSourceElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    [DebuggerDisplay("{NetworkName}")]
    [DataContract(Name = "NetworkSourceElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    public class NetworkSourceElement
    {
        public NetworkSourceElement()
        {
            // As with the root list, a document without TraceWeightProcessors reads back as null
            // because this constructor is skipped.
            this.TraceWeightProcessors = new List<WeightProcessorElement>();
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="Snapshot"/>.</para>
        /// </summary>
        [XmlElement("Snapshot")]
        [DataMember(Order = 1, IsRequired = true)]
        public string Snapshot
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="NetworkName"/>.</para>
        /// </summary>
        [XmlElement("NetworkName")]
        [DataMember(Order = 2, IsRequired = true)]
        public string NetworkName
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="NetworkType"/>.</para>
        /// </summary>
        [XmlElement("NetworkType")]
        [DataMember(Order = 3, IsRequired = true)]
        public int NetworkType
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="TraceWeight"/>.</para>
        /// </summary>
        [XmlElement("TraceWeight")]
        [DataMember(Order = 4, IsRequired = true)]
        public string TraceWeight
        {
            get;
            set;
        }

        [XmlArray("TraceWeightProcessors")]
        [XmlArrayItem("WeightProcessor")]
        [DataMember(Order = 5, Name = "TraceWeightProcessors")]
        public List<WeightProcessorElement> TraceWeightProcessors
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Names the export target for one network; Name is required when reading.
    /// </summary>
    [Serializable()]
    [XmlType("NetworkOutputElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    [DebuggerDisplay("{Name}")]
    [DataContract(Name = "NetworkOutputElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    public class NetworkOutputElement
    {
        /// <summary>
        /// <para>Gets or sets the <seealso cref="Name"/>.</para>
        /// </summary>
        [XmlElement("Name")]
        [DataMember(Order = 1, IsRequired = true)]
        public string Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Names a weight processor by assembly and type name strings. The contract name
    /// WeightProcessor and the member name Type match the XML attributes.
    /// </summary>
    [Serializable()]
    [XmlType("WeightProcessorElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    [DebuggerDisplay("{TypeName}")]
    [DataContract(Name = "WeightProcessor", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    public class WeightProcessorElement
    {
        /// <summary>
        /// <para>Gets or sets the <seealso cref="Assembly"/>.</para>
        /// </summary>
        [XmlElement("Assembly")]
        [DataMember(Order = 1, IsRequired = true)]
        public string Assembly
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="TypeName"/>.</para>
        /// </summary>
        [XmlElement("Type")]
        [DataMember(Name = "Type", Order = 2, IsRequired = true)]
        public string TypeName
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Pairs one source with one output, both required on read; AllowMultiprocessExport may be
    /// absent and then stays null.
    /// </summary>
    [Serializable()]
    [XmlType("NetworkElement", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    [DebuggerDisplay("{Source.NetworkName}")]
    [DataContract(Name = "Network", Namespace = "http://soltevo.com/schemas/gateway/NetworkExportConfiguration.xsd")]
    public class NetworkElement
    {
        /// <summary>
        /// <para>Gets or sets the <seealso cref="Source"/>.</para>
        /// </summary>
        [XmlElement("Source")]
        [DataMember(Order = 1, IsRequired = true)]
        public NetworkSourceElement Source
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="Output"/>.</para>
        /// </summary>
        [XmlElement("Output")]
        [DataMember(Order = 2, IsRequired = true)]
        public NetworkOutputElement Output
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets the <seealso cref="AllowMultiprocessExport"/>.</para>
        /// </summary>
        [XmlElement("AllowMultiprocessExport", IsNullable = true)]
        [DataMember(Order = 3, IsRequired = false)]
        public bool? AllowMultiprocessExport { get; set; }

        /// <summary>
        /// Left out by both serializers. Returns Source.NetworkName, or an empty string when Source
        /// is null; for example, an element built with only Output set gives "".
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public string Name
        {
            get
            {
                if (Source != null)
                {
                    return Source.NetworkName;
                }

                return string.Empty;
            }
        }
    }
    #endregion Classes
}
