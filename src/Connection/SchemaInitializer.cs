using System;
using System.Data.Entity;
using System.IO;

namespace LanteLor.Connection
{
    /// <summary>
    /// Creates the tables and the staff account from GruzSchema.sql, beside the program, when the
    /// program first opens the database (the SQLite provider can't create tables itself).
    /// </summary>
    public class SchemaInitializer : IDatabaseInitializer<GruzEntities>
    {
        public void InitializeDatabase(GruzEntities context)
        {
            string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GruzSchema.sql"));
            context.Database.ExecuteSqlCommand(schema);
        }
    }
}
