/*
 * A log row holding an operation's text and time, tied through user_id to the account that
 * performed it.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LanteLor
{
    public partial class HistoryOperation
    {
        public int id { get; set; }
        public int user_id { get; set; }
        public DateTime create_at { get; set; }
        public string operation { get; set; }

        [ForeignKey("user_id")]
        public virtual AuthUser AuthUser { get; set; }
    }
}
