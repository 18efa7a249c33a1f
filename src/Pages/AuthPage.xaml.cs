/*
 * Signs a user in and routes by role. AuthUser rows matching the login are read through
 * Appdata.db, and the first one whose stored password PasswordHasher.Verify accepts is kept. A
 * stored password equal to the typed text is rehashed, and the user is recorded in
 * Appdata.CurrentUser and App.AuthUserId. Other handlers minimise or close the window or open the
 * registration or main page.
 */
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для AuthPage.xaml
    /// </summary>
    public partial class AuthPage : Page
    {
        /// <summary>
        /// Serves only as DataContext. Sign-in reads TbLogin and PbPassword directly.
        /// </summary>
        AuthUser _currentUser = new AuthUser();
        public AuthPage()
        {
            InitializeComponent();
            this.DataContext = _currentUser;
        }

        private void BtnAuth_Click(object sender, RoutedEventArgs e)
        {
            // The login filter runs as a query. AsEnumerable moves the password check into memory
            // so Verify runs per fetched row, and FirstOrDefault keeps the first accepted row.
            AuthUser authUser = Appdata.db.AuthUser.Where(p => p.login == TbLogin.Text).AsEnumerable().FirstOrDefault(p => PasswordHasher.Verify(PbPassword.Password, p.password));
            if (authUser != null)
            {
                // A password saved before passwords were hashed is hashed at this login.
                if (authUser.password == PbPassword.Password)
                {
                    authUser.password = PasswordHasher.Hash(PbPassword.Password);
                    Appdata.db.SaveChanges();
                }
                Appdata.CurrentUser = authUser;
                (Application.Current as App).AuthUserId = authUser.id;
                
                // Role 1 opens UserMenuPage and role 2 opens MenuPage. Any other role stays on
                // this page with no message, though the current user is already stored.
                if (authUser.role == 1)
                {
                    NavigationService.Navigate(new UserMenuPage());
                }
                else if (authUser.role == 2)
                {
                    NavigationService.Navigate(new MenuPage());
                }
            }
            else
            {
                MessageBox.Show("Пользователь с такими данными не найден", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        private void BtnReg(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new RegPage());
        }

        private void BtnBack(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new MainPage());
        }
    }
}
