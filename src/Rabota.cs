using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanteLor
{
    /// <summary>
    /// A job: a client order sent to a driver.
    /// </summary>
    public partial class Rabota
    {
        public int id { get; set; }
        public int idmarshrut { get; set; }
        public int iddriver { get; set; }
        public int userid { get; set; }
        public DateTime dateotrp { get; set; }
        public DateTime datevozvrt { get; set; }
        public int? summa { get; set; }
        /// <summary>The order the job came from; no foreign key, as the order is deleted once sent.</summary>
        public int? OrderID { get; set; }

        [ForeignKey("idmarshrut")]
        public virtual Marshruts Marshruts { get; set; }
        [ForeignKey("iddriver")]
        public virtual Drivers Drivers { get; set; }
        [ForeignKey("userid")]
        public virtual AuthUser AuthUser { get; set; }
    }
}
