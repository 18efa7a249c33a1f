using System.Data.SQLite;

namespace LanteLor.Connection
{
    /// <summary>
    /// SQLite's own lower() changes only ASCII letters; this one lowers with .NET, so a search
    /// that lowers both sides (HistoryPage) finds Cyrillic text in any case, as on SQL Server.
    /// </summary>
    [SQLiteFunction(Name = "lower", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class LowerFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0] is string text ? text.ToLower() : args[0];
        }
    }
}
