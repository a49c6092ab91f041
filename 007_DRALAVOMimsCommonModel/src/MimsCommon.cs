using System.Linq;
using System.Runtime.Serialization;

namespace DRALAVO.Mims.Common.Model
{
    /// <summary>
    ///  High-level synchronization technique
    /// </summary>
    public enum IncrementalSyncType
    {
        /// <summary>
        /// Values are taken from MimsSyncSetCardinality, so RealTime matches Download (0) and
        /// ChangePacket matches Upload (1); changing that enum changes these.
        /// </summary>
        RealTime = (int)MimsSyncSetCardinality.Download,
        ChangePacket = (int)MimsSyncSetCardinality.Upload
    }

    /// <summary>
    /// Indicates the status of the job.
    /// </summary>
    public enum JobStatus
    {
        /// <summary>
        /// Indicates null
        /// </summary>
        None = -1,
        /// <summary>
        /// This status indiciates the job is open and its geometry can be edited in the field. 
        /// </summary>
        OpenUnassigned = 0,
        /// <summary>
        /// This status indiciates the job is open and has been assigned to a field worker. In-field work is in progress.
        /// </summary>
        OpenAssigned = 1,
        /// <summary>
        /// This status indiciates the job is open and was manually returned to the field after initially being completed; the field worker needs to confirm the updated geometry, recomplete work and resubmit for approval.
        /// </summary>
        OpenReopened = 2,
        /// <summary>
        /// This status indiciates the job has been completed by the field worker and verified as completed by office personnel.
        /// </summary>
        ClosedComplete = 3,
        /// <summary>
        /// This status indiciates the job was not completed in the field and was considered abandoned by office personnel.
        /// </summary>
        ClosedAbandoned = 4,
        /// <summary>
        /// This status indiciates field work is complete and that work has been verified by office personnel.
        /// </summary>
        ClosedVerified = 5,
        /// <summary>
        /// This status indiciates the job was created by office personnel. After initial job creation with this status, the job can be assigned to a field worker.  
        /// </summary>
        OpenNewRequest = 6,
        /// <summary>
        /// This status indiciates the job cannot be initiated or is delayed for some reason; no action required.
        /// </summary>
        OpenOnHold = 7,
        /// <summary>
        /// This status indiciates the job has been completed by the field worker and is waiting approval for completion from office personnel.
        /// </summary>
        OpenFieldComplete = 8,

        /// <summary>
        /// This status indicated the job was created by the field worker using the Field Request job type.
        /// </summary>
        OpenFieldCreated = 9,
    }

    /// <summary>
    /// Indicates the status of a mims job or any other requestable process on the server
    /// </summary>
    public enum RequestStatus
    {
        /// <summary>
        /// Zero means no status, so a default-initialised field reads as None rather than
        /// NotStarted.
        /// </summary>
        None = 0,
        NotStarted = 1,
        Running = 2,
        Complete = 3,
        Failed = 4
    }

    /// <summary>
    /// Since this model exists independent of the client and CLI models, the model will be declared here, and used by the client and server applications 
    /// </summary>
    public enum MimsSyncSetCardinality
    {
        /// <summary>
        /// These numbers are shared by client and server, and IncrementalSyncType reuses them, so
        /// renumbering breaks both.
        /// </summary>
        Download = 0,
        Upload = 1
    }

    public enum MimsSyncSetTransportType
    {
        /// <summary>
        /// Explicit numbers keep stored or sent values stable if members are reordered.
        /// </summary>
        FTP = 0,
        HTTP = 1,
    }

    public enum MimsControlledTaskType
    {
        /// <summary>
        /// Explicit numbers keep stored or sent values stable if members are reordered.
        /// </summary>
        Installed = 0,
        AddIn = 1
    }

    public enum SnapshotType
    {
        /// <summary>
        /// Starts at 1, so a default of 0 matches no member.
        /// </summary>
        RuntimeContent = 1,
        ArcGisPro = 2
    }

    public  enum ChangePacketType
    {
        /// <summary>
        /// Explicit numbers keep stored or sent values stable if members are reordered.
        /// </summary>
        Geodatabase = 0,
        ArcGISServer = 1
    }

    /// <summary>
    /// Crosses a data contract boundary; members are sent by name, so renaming one breaks peers
    /// still using the old name.
    /// </summary>
    [DataContract]
    public enum ServerAuthenticationMode
    {
        [EnumMember]
        Server,
        [EnumMember]
        Federated
    }
}
