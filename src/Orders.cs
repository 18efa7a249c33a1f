/*
 * A customer's order row, linked to its account by AuthUserId and to its route by marshrutId, with
 * weight, car name, date and sum.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanteLor
{
    public partial class Orders
    {
        public int id { get; set; }
        public int AuthUserId { get; set; }
        public string email { get; set; }
        public int marshrutId { get; set; }
        public int weight { get; set; }
        public string carname { get; set; }
        public DateTime date { get; set; }
        public int sum { get; set; }

        /// <summary>
        /// ForeignKey names the id property that fills this navigation.
        /// </summary>
        [ForeignKey("AuthUserId")]
        public virtual AuthUser AuthUser { get; set; }
        [ForeignKey("marshrutId")]
        public virtual Marshruts Marshruts { get; set; }
    }
}
