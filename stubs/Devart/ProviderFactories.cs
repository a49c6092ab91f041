// Stand-in for the Devart dotConnect data providers, which are not served: the SQLite factory
// hands on to System.Data.SQLite; no Oracle runs here, so the Oracle factory creates nothing.
using System.Data.Common;

namespace Devart.Data.SQLite
{
    public class SQLiteProviderFactory : DbProviderFactory
    {
        public override DbConnection CreateConnection()
        {
            return new System.Data.SQLite.SQLiteConnection();
        }
    }
}

namespace Devart.Data.Oracle
{
    public class OracleProviderFactory : DbProviderFactory
    {
    }
}
