using System.Runtime.InteropServices;
using Xunit;

namespace LanteLor.Tests
{
    /// <summary>
    /// A test that opens the database: System.Data.SQLite ships its native library for x86_64
    /// only, so elsewhere the test is skipped and says why.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
                Skip = "System.Data.SQLite has no native library for " + RuntimeInformation.ProcessArchitecture + "; the database tests run on x86_64.";
        }
    }
}
