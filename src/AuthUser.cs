/*
 * An account row that displays as surname and name joined by one space, through both FullName and
 * ToString.
 */
namespace LanteLor
{
    public partial class AuthUser
    {
        public int id { get; set; }
        public string SurName { get; set; }
        public string Name { get; set; }
        public string login { get; set; }
        public string password { get; set; }
        /// <summary>1 is a customer, 2 is staff.</summary>
        public int role { get; set; }

        /// <summary>
        /// Example: Петрова and Ольга give "Петрова Ольга".
        /// </summary>
        public string FullName => SurName + " " + Name;

        public override string ToString() => FullName;
    }
}
