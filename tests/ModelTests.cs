/*
 * Tests the MIMS model in two ways. The first test checks where connection settings are stored:
 * the main and "open" connections are kept separately, and no settings file holds the plain
 * password. The second test builds a SQLite file from the shipped schema script. It saves entities
 * through one MimsModel context and reads them back through a second, so the checks come from the
 * database rather than the change tracker. Each test runs inside a TestFolder, whose static
 * constructor redirects the app-data and registry locations, and tests run one at a time.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DRALAVO.Mims.Common;
using DRALAVO.Mims.Common.Model;
using DRALAVO.Mims.Common.Model.Framework;
using Xunit;

namespace DRALAVO.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ConnectionSettingsAreStoredInTheirOwnFiles()
        {
            // Creating the first TestFolder runs its static constructor, which sets XDG_DATA_HOME
            // before MimsModel first reads LocalApplicationData. On Unix that is where .NET
            // resolves this folder, so the settings written here stay out of the user's own.
            using (new TestFolder())
            {
                // Starting from null only holds because the redirected settings location is fresh
                // and tests run one at a time.
                Assert.Null(MimsModel.OpenDatabaseConnection);
                MimsModel.SetDatabaseConnection(new DatabaseConnection
                {
                    DatabaseType = DatabaseType.SqlServer, ServerName = "db", DatabaseName = "mims", Port = 1433,
                    UserName = "user", Password = "plain-password", OverrideDefaultConnectionString = true,
                    ConnectionString = Encryption.Encrypt("Data Source=db;Password=plain-password")
                });
                var stored = MimsModel.DatabaseConnection;
                Assert.Equal("plain-password", stored.Password);
                Assert.Equal("Data Source=db;Password=plain-password", stored.DecryptedConnectionString);
                Assert.Equal(1433, stored.Port);
                // Directory.GetFiles throws if this folder is missing, so the test also requires
                // SetDatabaseConnection to have written its files here.
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS", "Database");
                foreach (var file in Directory.GetFiles(folder))
                {
                    Assert.DoesNotContain("plain-password", File.ReadAllText(file));
                }

                // Saving the main connection must leave the open connection unset, and setting the
                // open one must not change the main one's type.
                Assert.Null(MimsModel.OpenDatabaseConnection);
                MimsModel.SetOpenDatabaseConnection(new DatabaseConnection { DatabaseType = DatabaseType.Oracle, UserName = "open" });
                Assert.Equal("open", MimsModel.OpenDatabaseConnection.UserName);
                Assert.Equal(DatabaseType.SqlServer, MimsModel.DatabaseConnection.DatabaseType);
            }
        }

        /// <summary>
        /// The attribute marks this test as skipped on ARM instead of letting it fail when the
        /// native SQLite library loads.
        /// </summary>
        [SkippableOnArmFact]
        public void ModelSavesAndQueriesEntitiesOnSQLite()
        {
            using (var folder = new TestFolder())
            {
                var database = folder.File("mims.db");
                // The whole schema script runs in one ExecuteNonQuery before the model opens the
                // file. It must create every table used below, including MIMSREPORTSYSTEMVIEW.
                using (var connection = new SQLiteConnection($"Data Source={database}"))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "MimsModel.SQLite.sql"));
                    command.ExecuteNonQuery();
                }

                MimsModel.SetDatabaseConnection(new DatabaseConnection { DatabaseType = DatabaseType.SQLite, DatabaseName = database });
                var syncSetId = Guid.NewGuid();
                var parentId = Guid.NewGuid();
                var userId = Guid.NewGuid();
                using (var model = new MimsModel())
                {
                    var syncSet = new MimsSyncSet { ID = syncSetId, SyncSetName = "Maps", ServerFolderName = "maps" };
                    syncSet.MimsSyncSetFileStates.Add(new MimsSyncSetFileState { ID = Guid.NewGuid(), Filename = "a\\b.mmpk", Checksum = "ABC", Filesize = 3 });
                    model.MimsSyncSets.Add(syncSet);
                    model.MimsConfigurationGroups.Add(new MimsConfigurationGroup { ID = parentId, Name = "Parent" });
                    model.MimsConfigurationGroups.Add(new MimsConfigurationGroup { ID = Guid.NewGuid(), Name = "Child", ParentID = parentId });
                    model.MimsConfigurationXmls.Add(new MimsConfigurationXml { ID = Guid.NewGuid(), Description = "x", Xml = "<a/>" });
                    var user = new MimsUser { ID = userId, Name = "ann", Active = true };
                    // The role and its assignment get no IDs here, yet non-empty Ids are asserted
                    // after reload. The user is added only through the assignment's navigation
                    // property, so UserId must be filled in from it on save.
                    model.MimsRoles.Add(new MimsRole { Name = "mims-configuration", RoleAssignments = new[] { new MimsRoleAssignment { User = user } } });
                    // Neither log sets an Id, and two distinct Ids are expected after saving.
                    model.MimsLogs.Add(new MimsLog { LogID = Guid.NewGuid(), Date = DateTime.Now, Thread = "1", Level = "INFO", Logger = "test", Message = "saved" });
                    model.MimsLogs.Add(new MimsLog { LogID = Guid.NewGuid(), Date = DateTime.Now, Thread = "1", Level = "INFO", Logger = "test", Message = "again" });
                    model.SaveChanges();
                }

                using (var model = new MimsModel())
                {
                    var syncSet = model.MimsSyncSets.Include(s => s.MimsSyncSetFileStates).Single(s => s.SyncSetName == "Maps");
                    Assert.Equal(syncSetId, syncSet.ID);
                    // "a\\b.mmpk" must give "b.mmpk", so FilenameOnly has to split on the
                    // backslash even on Linux.
                    Assert.Equal("b.mmpk", syncSet.MimsSyncSetFileStates.Single().FilenameOnly);
                    var parent = model.MimsConfigurationGroups.Include(g => g.Children).Single(g => g.ID == parentId);
                    Assert.Equal("Child", parent.Children.Single().Name);
                    Assert.Equal("<a/>", model.MimsConfigurationXmls.Single().Xml);
                    var role = model.MimsRoles.Include(r => r.RoleAssignments).Single();
                    Assert.NotEqual(Guid.Empty, role.Id);
                    var assignment = role.RoleAssignments.Single();
                    Assert.NotEqual(Guid.Empty, assignment.Id);
                    Assert.Equal(userId, assignment.UserId);
                    Assert.Equal(2, model.MimsLogs.Select(l => l.Id).Distinct().Count());
                    // Rows are put in with raw SQL. ToList runs first, so the counts 2, 3 and 1
                    // are sorted in memory to 1, 2, 3.
                    model.Database.ExecuteSqlCommand("INSERT INTO MIMSREPORTSYSTEMVIEW VALUES (1, 'Repair', 'ann', 2), (1, 'Repair', 'bob', 3), (1, 'Survey', 'ann', 1)");
                    Assert.Equal(new int?[] { 1, 2, 3 }, model.MimsReportSystemViews.ToList().Select(r => r.Count).OrderBy(c => c));
                }

                // A job whose only action carries no payload gives null, with no database
                // involved.
                var job = new MimsJob();
                job.Actions.Add(new MimsJobAction { ActionDate = DateTime.Now });
                Assert.Null(job.GetLastPayload());
            }
        }
    }

    /// <summary>The served SQLite package carries its native library for x64 Linux only.</summary>
    public sealed class SkippableOnArmFactAttribute : FactAttribute
    {
        public SkippableOnArmFactAttribute()
        {
            // Skip is set in the constructor so xUnit reads it when it finds the test.
            if (RuntimeInformation.OSArchitecture == Architecture.Arm64 || RuntimeInformation.OSArchitecture == Architecture.Arm)
            {
                Skip = "The SQLite native library is served for x64 Linux only";
            }
        }
    }
}
