/*
 * Builds the Entity Framework model for MimsModel. It first reads the saved connection settings
 * and picks a default schema from the database type. It then declares relationships, cascade rules
 * and column details. Last, it applies column types and table names that only Oracle or SQLite
 * get. EF6 by default builds the model once per context type and caches it, so connection settings
 * read here shape the mapping for the rest of the process. GetConnection, defined in the
 * persistence part of the class, supplies the settings; if it returns null, the schema and
 * store-specific steps are skipped, but every relationship below is still configured.
 */
namespace DRALAVO.Mims.Common.Model
{
    using System.Data.Entity;
    using DRALAVO.Mims.Common.Model.Framework;

    public partial class MimsModel
    {
        /// <summary>
        /// In EF6 a required relationship cascades on delete by convention unless
        /// WillCascadeOnDelete(false) is given, and an optional one does not cascade unless
        /// WillCascadeOnDelete() is called. The delete behaviour described below follows from that
        /// rule.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // dc is null when no connection settings could be read, which is why every later use
            // checks for null first.
            DatabaseConnection dc = GetConnection();
            if (dc != null && dc.DatabaseType == DatabaseType.Oracle)
            {
                // On Oracle the schema is the login user's name in upper case, so user mims_app
                // gives schema MIMS_APP. Oracle stores unquoted identifiers in upper case, so this
                // matches the user's own schema.
                dc.DatabaseSchema = dc.UserName.ToUpperInvariant();
            }
            else if(dc != null && dc.DatabaseType == DatabaseType.SqlServer)
            {
                // SQL Server always uses the fixed schema mims, whatever schema the connection
                // settings hold.
                dc.DatabaseSchema = "mims";
            }

            // For other database types, such as SQLite, DatabaseSchema keeps whatever value came
            // with the settings. A null or blank value leaves EF's own default schema in place.
            if (dc != null && !string.IsNullOrWhiteSpace(dc.DatabaseSchema))
            {
                modelBuilder.HasDefaultSchema(dc.DatabaseSchema);
            }

            // Added unconditionally, so this convention applies to the model for every database
            // type, not only Oracle.
            modelBuilder.Conventions.Add(new UpperCaseConvention());

            // Cascade is switched off, so deleting a feature service that incrementals still
            // reference is refused by the foreign key instead of removing those incrementals.
            modelBuilder.Entity<MimsArcGISFeatureService>()
                .HasMany(e => e.MimsArcGISServerIncrementals)
                .WithRequired(e => e.ArcGISFeatureService)
                .HasForeignKey(e => e.FeatureServiceID)
                .WillCascadeOnDelete(false);

            // Same rule one level up: together with the feature service rule, deleting a server
            // never removes services or incrementals implicitly, so they have to be deleted from
            // the bottom up.
            modelBuilder.Entity<MimsArcGISServer>()
                .HasMany(e => e.FeatureServices)
                .WithRequired(e => e.MimsArcGISServer)
                .HasForeignKey(e => e.ArcGISServerID)
                .WillCascadeOnDelete(false);   

            // Cascade is off here and also on the configuration group side of these link rows.
            // Link rows must therefore be removed before either the incremental or the group can
            // be deleted.
            modelBuilder.Entity<MimsArcGISServerIncremental>()
                .HasMany(e => e.ConfigurationGroupArcGISIncrementals)
                .WithRequired(e => e.Incremental)
                .HasForeignKey(e => e.IncrementalID)
                .WillCascadeOnDelete(false);

            // Optional relationship, so ArcGISIncrementalID may be null on a client sync status
            // row, and deleting an incremental does not cascade to these rows.
            modelBuilder.Entity<MimsArcGISServerIncremental>()
                .HasMany(e => e.ClientSyncStatus)
                .WithOptional(e => e.ArcGISServerIncremental)
                .HasForeignKey(e => e.ArcGISIncrementalID);

            // Required with no override, so this cascades, and the change packet's acknowledgement
            // relationship cascades too. Example: an incremental with 2 packets of 3
            // acknowledgements each loses 2 packets and 6 acknowledgements when deleted, provided
            // no configuration group link rows block the delete.
            modelBuilder.Entity<MimsArcGISServerIncremental>()
                .HasMany(e => e.ChangePackets)
                .WithRequired(e => e.ArcGISServerIncremental)
                .HasForeignKey(e => e.ArcGISIncrementalID);

            // Every relationship from MimsConfigurationClass is optional, so each foreign key is
            // nullable and deleting a class does not cascade. Several keys
            // (EditConfigurationClass, ReportRenderClass, ReportGenerateClass) don't end in ID, so
            // each one is bound by name explicitly.
            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.MimsConfigurationXmls)
                .WithOptional(e => e.MimsConfigurationClass)
                .HasForeignKey(e => e.EditConfigurationClass);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.ProcessesCreationClasses)
                .WithOptional(e => e.JobCreationClass)
                .HasForeignKey(e => e.JobCreationClassID);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.ProcessConfigurationClasses)
                .WithOptional(e => e.ProcessConfigurationClass)
                .HasForeignKey(e => e.ProcessConfigurationClassID);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.MimsScheduleTypes)
                .WithOptional(e => e.MimsConfigurationClass)
                .HasForeignKey(e => e.ConfigurationClassID);

            // Render and generate are two separate relationships, each with its own key, so one
            // configuration class can appear in both collections at once.
            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.JobReportRenderClasses)
                .WithOptional(e => e.RenderConfigurationClass)
                .HasForeignKey(e => e.ReportRenderClass);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.JobReportGenerateClasses)
                .WithOptional(e => e.GenerateConfigurationClass)
                .HasForeignKey(e => e.ReportGenerateClass);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.JobEditClasses)
                .WithOptional(e => e.JobEditConfigurationClass)
                .HasForeignKey(e => e.JobEditClassID);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.JobConfigurationClasses)
                .WithOptional(e => e.MimsConfigConfigurationClass)
                .HasForeignKey(e => e.JobConfigurationClassID);

            modelBuilder.Entity<MimsConfigurationClass>()
                .HasMany(e => e.MimsWebRibbonButtonTools)
                .WithOptional(e => e.MimsConfigurationClass)
                .HasForeignKey(e => e.ConfigurationClassID);

            // Cascade is off, so a configuration group that still has ArcGIS incremental link rows
            // cannot be deleted until those rows are removed.
            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.ArcGISIncrementals)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.ConfigurationGroupID)
                .WillCascadeOnDelete(false);

            // The required collections from here on cascade. Deleting a group removes its rows in
            // Basemaps, Devices, Items, Snapshots, SyncSets, JobTypes and Users, but only once the
            // ArcGISIncrementals rows no longer block it.
            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Basemaps)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Devices)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.ConfigurationGroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Items)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Snapshots)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.SyncSets)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.ConfigurationGroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.JobTypes)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.ConfigurationGroupID);

            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Users)
                .WithRequired(e => e.ConfigurationGroup)
                .HasForeignKey(e => e.ConfigurationGroupID);

            // Optional, so a server configuration may have no default configuration group in
            // DefaultConfigurationGroup.
            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.ServerConfigurations)
                .WithOptional(e => e.MimsConfigurationGroup)
                .HasForeignKey(e => e.DefaultConfigurationGroup);

            // Self-reference that forms a group tree: a null ParentID marks a top-level group. No
            // cascade is configured, so deleting a group is not carried down to its children.
            modelBuilder.Entity<MimsConfigurationGroup>()
                .HasMany(e => e.Children)
                .WithOptional(e => e.Parent)
                .HasForeignKey(e => e.ParentID);

            // Cascades, so deleting a configuration item removes its group links.
            modelBuilder.Entity<MimsConfigurationItem>()
                .HasMany(e => e.GroupItems)
                .WithRequired(e => e.Item)
                .HasForeignKey(e => e.ItemID);

            // Because of this cascade and the one on items above, deleting an item type removes
            // its items and, in turn, those items' group links.
            modelBuilder.Entity<MimsConfigurationItemType>()
                .HasMany(e => e.MimsConfigurationItems)
                .WithRequired(e => e.Type)
                .HasForeignKey(e => e.TypeID);

            // Cascades, so deleting a controlled task removes its folders.
            modelBuilder.Entity<MimsControlledTask>()
                .HasMany(e => e.Folders)
                .WithRequired(e => e.MimsControlledTask)
                .HasForeignKey(e => e.ControlledTaskID);

            modelBuilder.Entity<MimsGeodatabaseSnapshot>()
                .HasMany(e => e.GroupSnapshots)
                .WithRequired(e => e.Snapshot)
                .HasForeignKey(e => e.SnapshotID);

            // An acknowledgement has two required parents, a change packet and a device. Both
            // relationships cascade, so deleting either parent removes the acknowledgement.
            modelBuilder.Entity<MimsIncrementalChangePacket>()
                .HasMany(e => e.Acknowledgements)
                .WithRequired(e => e.MimsIncrementalChangePacket)
                .HasForeignKey(e => e.ChangePacketID);

            modelBuilder.Entity<MimsDevice>()
                .HasMany(e => e.Acknowledgements)
                .WithRequired(e => e.MimsDevice)
                .HasForeignKey(e => e.DeviceID);

            // IsUnicode(false) makes these log columns non-Unicode (varchar rather than nvarchar
            // on SQL Server). Level is renamed again in the Oracle block, and both settings apply
            // to it.
            modelBuilder.Entity<MimsLog>()
                .Property(e => e.Thread)
                .IsUnicode(false);

            modelBuilder.Entity<MimsLog>()
                .Property(e => e.Level)
                .IsUnicode(false);

            modelBuilder.Entity<MimsLog>()
                .Property(e => e.Logger)
                .IsUnicode(false);

            modelBuilder.Entity<MimsLog>()
                .Property(e => e.Message)
                .IsUnicode(false);

            modelBuilder.Entity<MimsLog>()
                .Property(e => e.Exception)
                .IsUnicode(false);

            modelBuilder.Entity<MimsLog>()
                .Property(e => e.DeviceName)
                .IsUnicode(false);

            // Cascades, so deleting a lookup removes its values.
            modelBuilder.Entity<MimsLookup>()
                .HasMany(e => e.Values)
                .WithRequired(e => e.Lookup)
                .HasForeignKey(e => e.LookupID);

            // Optional, so a scheduled job may have no process. The schedule type below is
            // optional in the same way.
            modelBuilder.Entity<MimsProcess>()
                .HasMany(e => e.MimsScheduledJobs)
                .WithOptional(e => e.MimsProcess)
                .HasForeignKey(e => e.ScheduleProcessID);

            modelBuilder.Entity<MimsScheduleType>()
                .HasMany(e => e.MimsScheduledJobs)
                .WithOptional(e => e.MimsScheduleType)
                .HasForeignKey(e => e.ScheduleType);

            // Fixed-length column, so stored directories come back padded with spaces to the
            // column length on stores that pad fixed-length text.
            modelBuilder.Entity<MimsSnapshotConfiguration>()
                .Property(e => e.SnapshotDirectory)
                .IsFixedLength();

            // Cascade is off, so a snapshot configuration cannot be deleted while plugins still
            // reference it.
            modelBuilder.Entity<MimsSnapshotConfiguration>()
                .HasMany(e => e.Plugins)
                .WithRequired(e => e.MimsSnapshotConfiguration)
                .HasForeignKey(e => e.SnapshotID)
                .WillCascadeOnDelete(false);

            // Deleting a sync set cascades to its configuration group links here and to its file
            // states in the next relationship.
            modelBuilder.Entity<MimsSyncSet>()
                .HasMany(e => e.MimsConfigurationGroupSyncSets)
                .WithRequired(e => e.SyncSet)
                .HasForeignKey(e => e.SyncSetID);

            modelBuilder.Entity<MimsSyncSet>()
                .HasMany(e => e.MimsSyncSetFileStates)
                .WithRequired(e => e.MimsSyncSet)
                .HasForeignKey(e => e.SyncSetID);

            // Optional, so a null SyncSetGroupID means an ungrouped sync set, yet cascade is
            // switched on explicitly. Deleting a group therefore deletes its sync sets, and those
            // delete their group links and file states in turn.
            modelBuilder.Entity<MimsSyncSetGroup>()
                .HasMany(e => e.MimsSyncSets)
                .WithOptional(e => e.MimsSyncSetGroup)
                .HasForeignKey(e => e.SyncSetGroupID)
                .WillCascadeOnDelete();

            modelBuilder.Entity<MimsJob>()
                .Property(e => e.Name)
                .IsUnicode(false);

            // One-to-one: the location's key is also its foreign key to the job, and deleting a
            // job deletes its location.
            modelBuilder.Entity<MimsJob>()
                .HasOptional(e => e.Location)
                .WithRequired(e => e.Job)
                .WillCascadeOnDelete();

            modelBuilder.Entity<MimsJobAction>()
                .Property(e => e.ActionerUserName)
                .IsUnicode(false);

            modelBuilder.Entity<MimsJobAction>()
                .Property(e => e.JobHolderName)
                .IsUnicode(false);

            // No foreign key property is named, so EF picks the column by convention. Although the
            // attachment's action is optional, deleting an action deletes its attachments.
            modelBuilder.Entity<MimsJobAction>()
                .HasMany(e => e.Attachments)
                .WithOptional(e => e.Action)
                .WillCascadeOnDelete();

            // Scheduled jobs and jobs both refer to the job type through a property named JobType.
            // Cascade is off on both, so a job type still in use by either cannot be deleted.
            modelBuilder.Entity<MimsJobType>()
                .HasMany(e => e.MimsScheduledJobs)
                .WithRequired(e => e.MimsJobType)
                .HasForeignKey(e => e.JobType)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<MimsJobType>()
                .HasMany(e => e.MimsJobs)
                .WithRequired(e => e.MimsJobType)
                .HasForeignKey(e => e.JobType)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<MimsJobView>()
                .HasMany(e => e.MimsJobReportViews)
                .WithOptional(e => e.MimsJobView)
                .HasForeignKey(e => e.JobViewID);

            // The user is reached through ScheduleUserName, so that property's type has to match
            // MimsUser's key type.
            modelBuilder.Entity<MimsUser>()
                .HasMany(e => e.MimsScheduledJobs)
                .WithOptional(e => e.MimsUser)
                .HasForeignKey(e => e.ScheduleUserName);

            // The ribbon link entities cascade from both parents. Deleting a tab, for example,
            // removes its tab-group link rows but not the groups themselves.
            modelBuilder.Entity<MimsWebRibbonButtonTool>()
                .HasMany(e => e.MimsWebRibbonContentGroups)
                .WithRequired(e => e.MimsWebRibbonButtonTool)
                .HasForeignKey(e => e.ContentID);

            modelBuilder.Entity<MimsWebRibbonButtonTool>()
                .HasMany(e => e.MimsWebRibbonGroupButtons)
                .WithRequired(e => e.MimsWebRibbonButtonTool)
                .HasForeignKey(e => e.ButtonID);

            modelBuilder.Entity<MimsWebRibbonGroup>()
                .HasMany(e => e.MimsWebRibbonContentGroups)
                .WithRequired(e => e.MimsWebRibbonGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsWebRibbonGroup>()
                .HasMany(e => e.MimsWebRibbonGroupButtons)
                .WithRequired(e => e.MimsWebRibbonGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsWebRibbonGroup>()
                .HasMany(e => e.MimsWebRibbonTabGroups)
                .WithRequired(e => e.MimsWebRibbonGroup)
                .HasForeignKey(e => e.GroupID);

            modelBuilder.Entity<MimsWebRibbonTab>()
                .HasMany(e => e.MimsWebRibbonTabGroups)
                .WithRequired(e => e.MimsWebRibbonTab)
                .HasForeignKey(e => e.TabID);

            // These flattened view columns are mapped non-Unicode, the same as the matching
            // MimsJobAction properties above.
            modelBuilder.Entity<MimsFlattenedJobView>()
                .Property(e => e.JobIdPublic)
                .IsUnicode(false);

            modelBuilder.Entity<MimsFlattenedJobView>()
                .Property(e => e.Description)
                .IsUnicode(false);

            modelBuilder.Entity<MimsFlattenedJobView>()
                .Property(e => e.ActionerUserName)
                .IsUnicode(false);

            modelBuilder.Entity<MimsFlattenedJobView>()
                .Property(e => e.JobHolderName)
                .IsUnicode(false);

            modelBuilder.Entity<MimsJobPayloadView>()
                .Property(e => e.Name)
                .IsUnicode(false);

            modelBuilder.Entity<MimsJobPayloadView>()
                .Property(e => e.Description)
                .IsUnicode(false);

            // The property name internalCapabilities differs from its column, which keeps the name
            // Capabilities.
            modelBuilder.Entity<MimsServerConfiguration>()
                .Property(p => p.internalCapabilities)
                .HasColumnName("Capabilities");

            // Only Oracle and SQLite get store-specific mappings. SQL Server and a null dc fall
            // through both blocks and keep the mappings above.
            if (dc != null && dc.DatabaseType == DatabaseType.Oracle)
            {
                // DATE and LEVEL are reserved words in Oracle, so the log's Date and Level
                // properties use other column names there.
                modelBuilder.Entity<MimsLog>()
                    .Property(e => e.Date)
                    .HasColumnName("LOGDATE");

                modelBuilder.Entity<MimsLog>()
                    .Property(e => e.Level)
                    .HasColumnName("LOGLEVEL");

                // Large text such as configuration, XML, job data and XAML is mapped to CLOB on
                // Oracle, so its size isn't bound by the VARCHAR2 length limit.
                modelBuilder.Entity<MimsBroker>()
                    .Property(p => p.BrokerConfiguration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsBrokersAndJobTypesView>()
                    .Property(p => p.BrokerConfiguration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsConfigurationXml>()
                    .Property(p => p.Xml)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsDeviceAssignedJobTypesView>()
                    .Property(p => p.JobConfiguration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsFlattenedJobView>()
                    .Property(p => p.JobData)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsJobPayload>()
                    .Property(p => p.JobData)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsJobPayloadView>()
                    .Property(p => p.JobData)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsJobType>()
                    .Property(p => p.Configuration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsProcess>()
                    .Property(p => p.ProcessConfiguration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsScheduledJob>()
                    .Property(p => p.ScheduleData)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsScheduledJob>()
                    .Property(p => p.JobScheduleData)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsScheduleType>()
                    .Property(p => p.ScheduleTypeConfiguration)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsXamlDefinition>()
                    .Property(p => p.XamlDefinition)
                    .HasColumnType("CLOB");

                modelBuilder.Entity<MimsControlledTask>()
                    .Property(p => p.TaskCache)
                    .HasColumnType("CLOB");

                // These explicit table names keep each one within Oracle's traditional
                // 30-character identifier limit; the longest, MIMSCONFIGGROUPAGSINCREMENTAL, has
                // 29. Some use TICKET where the entity says JobType, so search by these strings,
                // not by the entity name.
                modelBuilder.Entity<MimsUserAssignedJobTypesView>().ToTable("MIMSUSERTICKETSTYPESVIEW");
                modelBuilder.Entity<MimsIncrementalAcknowledgement>().ToTable("MIMSINCREMENTALACKS");
                modelBuilder.Entity<MimsIncrementalClientSyncStatus>().ToTable("MIMSINCREMENTALCLIENTSTATUS");
                modelBuilder.Entity<MimsDeviceConfigurationGroupsView>().ToTable("MIMSDEVICECONFIGGROUPSVIEW");
                modelBuilder.Entity<MimsConfigurationGroupDevice>().ToTable("MIMSCONFIGGROUPDEVICES");
                modelBuilder.Entity<MimsConfigurationGroupJobType>().ToTable("MIMSCONFIGGROUPTICKETTYPES");
                modelBuilder.Entity<MimsConfigurationGroupUser>().ToTable("MIMSCONFIGGROUPUSERS");
                modelBuilder.Entity<MimsDeviceAssignedJobTypesView>().ToTable("MIMSDEVICETICKETTYPESVIEW");
                modelBuilder.Entity<MimsConfigurationGroupArcGISIncremental>().ToTable("MIMSCONFIGGROUPAGSINCREMENTAL");
                modelBuilder.Entity<MimsConfigurationGroupSnapshot>().ToTable("MIMSCONFIGGROUPSNAPSHOTS");
                modelBuilder.Entity<MimsConfigurationGroupBasemap>().ToTable("MIMSCONFIGGROUPBASEMAPS");
                modelBuilder.Entity<MimsConfigurationGroupWebMap>().ToTable("MIMSCONFIGGROUPWEBMAPS");
                modelBuilder.Entity<MimsDeviceAssignedSnapshotView>().ToTable("MIMSDEVICESNAPSHOTVIEW");
                modelBuilder.Entity<MimsDeviceAssignedFeatureServiceView>().ToTable("MIMSDEVICEASSIGNEDFSVIEW");
                modelBuilder.Entity<MimsDeviceAssignedBasemapView>().ToTable("MIMSDEVICEBASEMAPVIEW");
            }
            else if (dc != null && dc.DatabaseType == DatabaseType.SQLite)
            {
                // SQLite has no xml store type, so the xml columns are plain text there.
                modelBuilder.Entity<MimsBroker>().Property(p => p.BrokerConfiguration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsBrokersAndJobTypesView>().Property(p => p.BrokerConfiguration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsConfigurationXml>().Property(p => p.Xml).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsDeviceAssignedJobTypesView>().Property(p => p.JobConfiguration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsFlattenedJobView>().Property(p => p.JobData).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsJobPayload>().Property(p => p.JobData).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsJobPayloadView>().Property(p => p.JobData).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsJobType>().Property(p => p.Configuration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsProcess>().Property(p => p.ProcessConfiguration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsScheduleType>().Property(p => p.ScheduleTypeConfiguration).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsScheduledJob>().Property(p => p.ScheduleData).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsScheduledJob>().Property(p => p.JobScheduleData).HasColumnType("nvarchar");
                modelBuilder.Entity<MimsXamlDefinition>().Property(p => p.XamlDefinition).HasColumnType("nvarchar");
            }
        }
    }
}
