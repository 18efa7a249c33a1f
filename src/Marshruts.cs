/*
 * A route row with a required price and optional dalnost and dni, displayed as its name.
 */
namespace LanteLor
{
    public partial class Marshruts
    {
        public int id { get; set; }
        public string name { get; set; }
        public int? dalnost { get; set; }
        public int? dni { get; set; }
        public int price { get; set; }

        public override string ToString() => name;
    }
}
