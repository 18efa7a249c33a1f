namespace LanteLor
{
    /// <summary>
    /// A monthly report.
    /// </summary>
    public partial class Otchet
    {
        public int id { get; set; }
        public string month { get; set; }
        public int? summa { get; set; }
    }
}
