using System.Windows;

namespace LanteLor
{
    /// <summary>
    /// Логика взаимодействия для App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>The id of the user who logged in (AuthPage).</summary>
        public int AuthUserId { get; set; }
        /// <summary>The customer's surname and name (KabinetPage).</summary>
        public string FullName { get; set; }
    }
}
