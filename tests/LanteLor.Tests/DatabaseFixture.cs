using System;
using System.IO;
using Xunit;

namespace LanteLor.Tests
{
    /// <summary>
    /// Points |DataDirectory| of the connection string at a new folder, so the tests start from a
    /// database that the program's initializer makes there.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            string folder = Path.Combine(Path.GetTempPath(), "LanteLor.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", folder);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
