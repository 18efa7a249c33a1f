/*
 * Program-wide static state: one database context and the logged-in account.
 */
namespace LanteLor
{
    public static class Appdata
    {
        public static GruzEntities db = new GruzEntities();
        public static AuthUser CurrentUser;
    }
}
