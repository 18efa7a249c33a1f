using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace LanteLor.Connection
{
    /// <summary>
    /// The EF6 code configuration of GruzEntities: on .NET the provider is not read from
    /// App.config, so the SQLite factory and provider services are registered here, with the
    /// initializer that creates the tables and the lower() that HistoryPage's search needs.
    /// </summary>
    public class SQLiteConfiguration : DbConfiguration
    {
        public SQLiteConfiguration()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SQLite", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetDatabaseInitializer(new SchemaInitializer());
            SQLiteFunction.RegisterFunction(typeof(LowerFunction));
        }
    }
}
