namespace DRALAVO.Mims.Common.Model.Framework
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Infrastructure;
    using System.Data.SQLite;

    /// <summary>
    /// The Entity Framework configuration of the model, found by Entity Framework beside
    /// <see cref="MimsModel"/>: it registers System.Data.SQLite, which the SQLite connection of
    /// the model is, and resolves a SQLite connection's provider factory, which the netstandard
    /// SQLiteConnection leaves null under Mono.
    /// </summary>
    public class MimsModelConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public MimsModelConfiguration()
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
}
