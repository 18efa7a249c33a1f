namespace LanteLor
{
    public partial class Cars
    {
    }
}
