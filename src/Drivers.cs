/*
 * A driver row, displayed by its surname alone; experience may be left null.
 */
namespace LanteLor
{
    public partial class Drivers
    {
        public int id { get; set; }
        public string surname { get; set; }
        public string name { get; set; }
        public string patronymic { get; set; }
        public int? experience { get; set; }

        public override string ToString() => surname;
    }
}
