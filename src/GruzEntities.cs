using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace LanteLor
{
    /// <summary>
    /// The program's database context, built from the connection string named GruzEntities.
    /// </summary>
    public partial class GruzEntities : DbContext
    {
        private static GruzEntities _context;

        public GruzEntities()
            : base("name=GruzEntities")
        {
        }

        /// <summary>
        /// One context shared by the pages that load, edit and delete through it.
        /// </summary>
        public static GruzEntities GetContext()
        {
            if (_context == null)
                _context = new GruzEntities();
            return _context;
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Tables are named as the entity classes.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public virtual DbSet<AuthUser> AuthUser { get; set; }
        public virtual DbSet<Orders> Orders { get; set; }
        public virtual DbSet<Drivers> Drivers { get; set; }
        public virtual DbSet<Marshruts> Marshruts { get; set; }
        public virtual DbSet<Rabota> Rabota { get; set; }
        public virtual DbSet<HistoryOperation> HistoryOperation { get; set; }
        public virtual DbSet<Otchet> Otchet { get; set; }
    }
}
