/*
 * Creates and sets up the MimsModel Entity Framework context. Connection settings are read from a
 * connection file, turned into a provider-specific DbConnection and handed to DbContext, which
 * owns and disposes it. GetConnection is the single reader used here and by OnModelCreating, so
 * the file is deserialized on every context construction and every property access; nothing is
 * cached in this class. SetDatabaseConnection writes new settings back and also saves a copy
 * through MimsDatabaseConnectionDetails, while a separate open connection store is read and
 * written through its own persistence class.
 */
namespace DRALAVO.Mims.Common.Model
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Diagnostics;
    using System.Reflection;
    using DRALAVO.Common.Logging;
    using DRALAVO.Mims.Common.Model.Framework;
    public partial class MimsModel : DbContext
    {
        /// <summary>
        /// Logger for the declaring type, found by reflection when the class is first initialized.
        /// GetConnection and GetDbConnection use it to log entry and exit.
        /// </summary>
        private static readonly ILogger2 Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// GetDbConnection runs before the constructor body. The true argument makes the context
        /// own the connection, so disposing the context also disposes the connection.
        /// </summary>
        public MimsModel()
            : base(MimsModel.GetDbConnection(), true)
        {
            // Starts false; only Dispose sets it to true.
            this.IsDisposed = false;

            // Set this to false so that related entities are not automatically pulled from the database.
            this.Configuration.LazyLoadingEnabled = false;
        }

        /// <summary>
        /// Called by OnModelCreating, GetDbConnection and the DatabaseConnection property. The
        /// try/finally makes sure Log.Exit is recorded even when Deserialize throws.
        /// </summary>
        private static DatabaseConnection GetConnection()
        {
            try
            {
                Log.Enter();
                ConnectionFileModelPersistence cp = new ConnectionFileModelPersistence();
                //	Read the settings from file
                return cp.Deserialize();
            }
            finally
            {
                Log.Exit();
            }

        }

        /// <summary>
        /// Reads the separate open connection settings through ConnectionFileModelOpenPersistence
        /// without logging. The context never uses this; only OpenDatabaseConnection calls it.
        /// </summary>
        private static DatabaseConnection GetOpenConnection()
        {
            ConnectionFileModelOpenPersistence cp = new ConnectionFileModelOpenPersistence();
            //	Read the settings from file
            return cp.Deserialize();
        }

        /// <summary>
        /// Each access deserializes the connection file again, so edits saved by
        /// SetDatabaseConnection show up on the next read.
        /// </summary>
        public static DatabaseConnection DatabaseConnection
        {
            get
            {
                return MimsModel.GetConnection();
            }
        }

        /// <summary>
        /// Each access reads the open connection store again; it is not tied to the context's own
        /// connection.
        /// </summary>
        public static DatabaseConnection OpenDatabaseConnection
        {
            get
            {
                return MimsModel.GetOpenConnection();
            }
        }

        /// <summary>
        /// Builds an unopened DbConnection for the base constructor. It returns null when no
        /// settings can be read; otherwise it picks a provider factory by database type.
        /// </summary>
        private static DbConnection GetDbConnection()
        {
            try
            {
                Log.Enter();
                DbProviderFactory providerFactory = null;

                DatabaseConnection connection = MimsModel.GetConnection();
                if (connection == null)
                {
                    Log.Info("Could not get database connection");
                    return null;
                }

                Log.Debug("Setting database initializer");
                // A null initializer tells EF not to create, migrate or check the database for
                // MimsModel, so the schema must already exist. Repeating this on each construction
                // has the same effect each time.
                Database.SetInitializer<MimsModel>(null);

                // SQL Server's factory is looked up by its registered ADO.NET provider name, while
                // SQLite and Oracle factories come from the Devart provider classes created
                // directly.
                if (connection.DatabaseType == DatabaseType.SqlServer)
                    providerFactory = DbProviderFactories.GetFactory("System.Data.SqlClient");
                else if (connection.DatabaseType == DatabaseType.SQLite)
                    providerFactory = new Devart.Data.SQLite.SQLiteProviderFactory();
                else if (connection.DatabaseType == DatabaseType.Oracle)
                    providerFactory = new Devart.Data.Oracle.OracleProviderFactory();

                Log.Debug("Creating database connection");
                DbConnection dbConnection = providerFactory.CreateConnection();
                // The connection is only configured here, not opened; DbContext opens it when a
                // query or save needs it.
                dbConnection.ConnectionString = connection.DecryptedConnectionString;
                return dbConnection;

            }
            finally
            {
                Log.Exit();
            }
        }
        
        

        /// <summary>
        /// Flag indicating if this instance has had its Dispose method called.
        /// </summary>
        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The sets are virtual with public setters, so EF fills them in when the context is
        /// constructed and test code can override them.
        /// </summary>
        public virtual DbSet<MimsGeocodedAsset> MimsGeocodedAssets { get; set; }
        public virtual DbSet<MimsArcGISFeatureService> MimsArcGISFeatureServices { get; set; }
        public virtual DbSet<MimsArcGISServer> MimsArcGISServers { get; set; }
        public virtual DbSet<MimsArcGISServerIncremental> MimsArcGISServerIncrementals { get; set; }
        public virtual DbSet<MimsAVLConfiguration> MimsAVLConfigurations { get; set; }
        public virtual DbSet<MimsBasemap> MimsBasemaps { get; set; }
        public virtual DbSet<MimsBroker> MimsBrokers { get; set; }
        public virtual DbSet<MimsClientConfiguration> MimsClientConfigurations { get; set; }
        public virtual DbSet<MimsClientDataService> MimsClientDataServices { get; set; }
        public virtual DbSet<MimsClientSyncStatus> MimsClientSyncStatus { get; set; }
        public virtual DbSet<MimsConfigurationClass> MimsConfigurationClasses { get; set; }
        public virtual DbSet<MimsConfigurationGroup> MimsConfigurationGroups { get; set; }
        public virtual DbSet<MimsConfigurationGroupArcGISIncremental> MimsConfigurationGroupArcGISIncrementals { get; set; }
        public virtual DbSet<MimsConfigurationGroupBasemap> MimsConfigurationGroupBasemaps { get; set; }
        public virtual DbSet<MimsConfigurationGroupDevice> MimsConfigurationGroupDevices { get; set; }
        public virtual DbSet<MimsConfigurationGroupItem> MimsConfigurationGroupItems { get; set; }
        public virtual DbSet<MimsConfigurationGroupSnapshot> MimsConfigurationGroupSnapshots { get; set; }
        public virtual DbSet<MimsConfigurationGroupSyncSet> MimsConfigurationGroupSyncSets { get; set; }
        public virtual DbSet<MimsConfigurationGroupJobType> MimsConfigurationGroupJobTypes { get; set; }
        public virtual DbSet<MimsConfigurationGroupUser> MimsConfigurationGroupUsers { get; set; }
        public virtual DbSet<MimsConfigurationGroupWebMap> MimsConfigurationGroupWebMaps { get; set; }
        public virtual DbSet<MimsConfigurationItem> MimsConfigurationItems { get; set; }
        public virtual DbSet<MimsConfigurationItemType> MimsConfigurationItemTypes { get; set; }
        public virtual DbSet<MimsConfigurationTable> MimsConfigurationTables { get; set; }
        public virtual DbSet<MimsConfigurationXml> MimsConfigurationXmls { get; set; }
        public virtual DbSet<MimsControlledTaskRequest> MimsControlledTaskRequests { get; set; }
        public virtual DbSet<MimsControlledTaskFolder> MimsControlledTaskFolders { get; set; }
        public virtual DbSet<MimsControlledTask> MimsControlledTasks { get; set; }
        public virtual DbSet<MimsDatabaseConnection> MimsDatabaseConnections { get; set; }
        public virtual DbSet<MimsDevice> MimsDevices { get; set; }
        public virtual DbSet<MimsGeodatabaseSnapshot> MimsGeodatabaseSnapshots { get; set; }
        public virtual DbSet<MimsIncrementalAcknowledgement> MimsIncrementalAcknowledgements { get; set; }
        public virtual DbSet<MimsIncrementalChangePacket> MimsIncrementalChangePackets { get; set; }
        public virtual DbSet<MimsIncrementalClientSyncStatus> MimsIncrementalClientSyncStatus { get; set; }
        public virtual DbSet<MimsIncrementalConfiguration> MimsIncrementalConfigurations { get; set; }
        public virtual DbSet<MimsLog> MimsLogs { get; set; }
        public virtual DbSet<MimsLookup> MimsLookups { get; set; }
        public virtual DbSet<MimsLookupValue> MimsLookupValues { get; set; }
        public virtual DbSet<MimsProcess> MimsProcesses { get; set; }
        public virtual DbSet<MimsScheduledJob> MimsScheduledJobs { get; set; }
        public virtual DbSet<MimsScheduleType> MimsScheduleTypes { get; set; }
        public virtual DbSet<MimsServerConfiguration> MimsServerConfigurations { get; set; }
        public virtual DbSet<MimsSnapshotConfiguration> MimsSnapshotConfigurations { get; set; }
        public virtual DbSet<MimsSnapshotPlugin> MimsSnapshotPlugins { get; set; }
        public virtual DbSet<MimsSyncSet> MimsSyncSets { get; set; }
        public virtual DbSet<MimsSyncSetFileState> MimsSyncSetFileStates { get; set; }
        public virtual DbSet<MimsSyncSetGroup> MimsSyncSetGroups { get; set; }
        public virtual DbSet<MimsJob> MimsJobs { get; set; }
        public virtual DbSet<MimsJobAction> MimsJobActions { get; set; }
        public virtual DbSet<MimsJobAttachment> MimsJobAttachments { get; set; }
        public virtual DbSet<MimsJobLocation> MimsJobLocations { get; set; }
        public virtual DbSet<MimsJobLocationPoint> MimsJobLocationPoints { get; set; }
        public virtual DbSet<MimsJobPayload> MimsJobPayloads { get; set; }
        public virtual DbSet<MimsJobReportView> MimsJobReportViews { get; set; }
        public virtual DbSet<MimsJobStatus> MimsJobStatus { get; set; }
        public virtual DbSet<MimsJobType> MimsJobTypes { get; set; }
        public virtual DbSet<MimsJobUser> MimsJobUsers { get; set; }
        public virtual DbSet<MimsJobView> MimsJobViews { get; set; }
        public virtual DbSet<MimsRole> MimsRoles { get; set; }
        public virtual DbSet<MimsRoleAssignment> MimsRoleAssignments { get; set; }
        public virtual DbSet<MimsUser> MimsUsers { get; set; }
        public virtual DbSet<MimsVersion> MimsVersions { get; set; }
        public virtual DbSet<MimsWebHelpDescription> MimsWebHelpDescriptions { get; set; }
        public virtual DbSet<MimsWebRibbonButtonTool> MimsWebRibbonButtonTools { get; set; }
        public virtual DbSet<MimsWebRibbonContentGroup> MimsWebRibbonContentGroups { get; set; }
        public virtual DbSet<MimsWebRibbonGroup> MimsWebRibbonGroups { get; set; }
        public virtual DbSet<MimsWebRibbonGroupButton> MimsWebRibbonGroupButtons { get; set; }
        public virtual DbSet<MimsWebRibbonTab> MimsWebRibbonTabs { get; set; }
        public virtual DbSet<MimsWebRibbonTabGroup> MimsWebRibbonTabGroups { get; set; }
        public virtual DbSet<MimsWebMap> MimsWebMaps { get; set; }
        public virtual DbSet<MimsWebService> MimsWebServices { get; set; }
        public virtual DbSet<MimsXamlDefinition> MimsXamlDefinitions { get; set; }
        public virtual DbSet<MimsBrokersAndJobTypesView> MimsBrokersAndJobTypesViews { get; set; }
        public virtual DbSet<MimsDeviceAssignedFeatureServiceView> MimsDeviceAssignedFeatureServiceViews { get; set; }
        public virtual DbSet<MimsDeviceAssignedSnapshotView> MimsDeviceAssignedSnapshotViews { get; set; }
        public virtual DbSet<MimsDeviceAssignedBasemapView> MimsDeviceAssignedBasemapViews { get; set; }
        public virtual DbSet<MimsDeviceAssignedJobTypesView> MimsDeviceAssignedJobTypesViews { get; set; }
        public virtual DbSet<MimsDeviceConfigurationGroupsView> MimsDeviceConfigurationGroupsViews { get; set; }
        public virtual DbSet<MimsDeviceAssignedWebMapView> MimsDeviceAssignedWebMapViews { get; set; }
        public virtual DbSet<MimsFlattenedJobView> MimsFlattenedJobViews { get; set; }
        public virtual DbSet<MimsReportSystemView> MimsReportSystemViews { get; set; }
        public virtual DbSet<MimsJobPayloadView> MimsJobPayloadViews { get; set; }
        public virtual DbSet<MimsUserAssignedJobTypesView> MimsUserAssignedJobTypesViews { get; set; }

        /// <summary>
        /// Helper method for updating the connection string.
        /// </summary>
        public static void SetDatabaseConnection(DatabaseConnection connection)
        {
            // Writes the connection file first, so contexts built after this call use the new
            // settings. An EF model already cached for this context type keeps the schema it was
            // built with.
            ConnectionFileModelPersistence connectionFilePersistence = new ConnectionFileModelPersistence();
            connectionFilePersistence.Serialize(connection);

            // Copies eight fields into the details object; DatabaseSchema and the decrypted string
            // are not among them.
            var mimsDatabaseConnectionDetails = new MimsDatabaseConnectionDetails
            {
                DatabaseName = connection.DatabaseName,
                DatabaseType = connection.DatabaseType,
                Password = connection.Password,
                Port = connection.Port,
                ServerName = connection.ServerName,
                UserName = connection.UserName,
                ConnectionString = connection.ConnectionString,
                OverrideDefaultConnectionString = connection.OverrideDefaultConnectionString
            };

            // Runs after the file is written, so if this save throws, the connection file has
            // already been updated.
            MimsDatabaseConnectionDetails.SaveMimsDatabaseConnection(mimsDatabaseConnectionDetails);
        }

        /// <summary>
        /// Writes only the open connection store; unlike SetDatabaseConnection, it saves no details
        /// copy.
        /// </summary>
        public static void SetOpenDatabaseConnection(DatabaseConnection connection)
        {
            ConnectionFileModelOpenPersistence openPersistence = new ConnectionFileModelOpenPersistence();
            openPersistence.Serialize(connection);           
        }        

        /// <summary>
        /// Disposes the <see cref="DbContext"/> and marks this instance as disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The base dispose runs first, and only after it returns is the flag set, so
            // IsDisposed becomes true only after the base dispose completes.
            base.Dispose(disposing);
            this.IsDisposed = true;            
        }
    }
}
