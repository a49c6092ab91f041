using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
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
    /// <summary>
    /// How a host of the model configures Entity Framework for SQLite under Mono.
    /// </summary>
    public class SQLiteHostConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public SQLiteHostConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
        }
    }

    public class ModelTests
    {
        [Fact]
        public void ConnectionSettingsAreStoredInTheirOwnFiles()
        {
            using (new TestFolder())
            {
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
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MIMS", "Database");
                foreach (var file in Directory.GetFiles(folder))
                {
                    Assert.DoesNotContain("plain-password", File.ReadAllText(file));
                }

                Assert.Null(MimsModel.OpenDatabaseConnection);
                MimsModel.SetOpenDatabaseConnection(new DatabaseConnection { DatabaseType = DatabaseType.Oracle, UserName = "open" });
                Assert.Equal("open", MimsModel.OpenDatabaseConnection.UserName);
                Assert.Equal(DatabaseType.SqlServer, MimsModel.DatabaseConnection.DatabaseType);
            }
        }

        [SkippableOnArmFact]
        public void ModelSavesAndQueriesEntitiesOnSQLite()
        {
            using (var folder = new TestFolder())
            {
                var database = folder.File("mims.db");
                using (var connection = new SQLiteConnection($"Data Source={database}"))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", "MimsModel.SQLite.sql"));
                    command.ExecuteNonQuery();
                }

                DbConfiguration.SetConfiguration(new SQLiteHostConfiguration());
                MimsModel.SetDatabaseConnection(new DatabaseConnection { DatabaseType = DatabaseType.SQLite, DatabaseName = database });
                var syncSetId = Guid.NewGuid();
                var parentId = Guid.NewGuid();
                using (var model = new MimsModel())
                {
                    var syncSet = new MimsSyncSet { ID = syncSetId, SyncSetName = "Maps", ServerFolderName = "maps" };
                    syncSet.MimsSyncSetFileStates.Add(new MimsSyncSetFileState { ID = Guid.NewGuid(), Filename = "a\\b.mmpk", Checksum = "ABC", Filesize = 3 });
                    model.MimsSyncSets.Add(syncSet);
                    model.MimsConfigurationGroups.Add(new MimsConfigurationGroup { ID = parentId, Name = "Parent" });
                    model.MimsConfigurationGroups.Add(new MimsConfigurationGroup { ID = Guid.NewGuid(), Name = "Child", ParentID = parentId });
                    model.MimsConfigurationXmls.Add(new MimsConfigurationXml { ID = Guid.NewGuid(), Description = "x", Xml = "<a/>" });
                    model.SaveChanges();
                }

                using (var model = new MimsModel())
                {
                    var syncSet = model.MimsSyncSets.Include(s => s.MimsSyncSetFileStates).Single(s => s.SyncSetName == "Maps");
                    Assert.Equal(syncSetId, syncSet.ID);
                    Assert.Equal("b.mmpk", syncSet.MimsSyncSetFileStates.Single().FilenameOnly);
                    var parent = model.MimsConfigurationGroups.Include(g => g.Children).Single(g => g.ID == parentId);
                    Assert.Equal("Child", parent.Children.Single().Name);
                    Assert.Equal("<a/>", model.MimsConfigurationXmls.Single().Xml);
                }
            }
        }
    }

    /// <summary>The served SQLite package carries its native library for x64 Linux only.</summary>
    public sealed class SkippableOnArmFactAttribute : FactAttribute
    {
        public SkippableOnArmFactAttribute()
        {
            if (RuntimeInformation.OSArchitecture == Architecture.Arm64 || RuntimeInformation.OSArchitecture == Architecture.Arm)
            {
                Skip = "The SQLite native library is served for x64 Linux only";
            }
        }
    }
}
