/*
 * Registration form: the surname and name boxes accept letters only, and the register button adds
 * a new AuthUser through the Appdata.db context when the login is not taken. The two mouse
 * handlers navigate back to MainPage or on to AuthPage.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using LanteLor.Connection;


namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для RegPage.xaml
    /// </summary>
    public partial class RegPage : Page
    {
        public RegPage()
        {
            InitializeComponent();
        }
        private void TbSurName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Any non-letter cancels the whole input; char.IsLetter accepts letters of any
            // alphabet, so digits, spaces and hyphens are refused.
            foreach (char ch in e.Text)
            {
                if (!char.IsLetter(ch))
                {
                    e.Handled = true;
                    return;
                }
            }
        }
        private void TbName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (char ch in e.Text)
            {
                if (!char.IsLetter(ch))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void BtnReg_Click(object sender, RoutedEventArgs e)
        {

            // Counts stored users with exactly this login; on a match nothing is written and the
            // user is told.
            if (Appdata.db.AuthUser.Count(x => x.login == TbLogin.Text) > 0)
            {
                MessageBox.Show("Пользователь с таким логином есть!", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                try
                {
                    // New accounts always get role 1 and store the PasswordHasher.Hash result
                    // instead of the typed password.
                    AuthUser authUser = new AuthUser()
                    {
                        SurName = TbSurName.Text,
                        Name = TbName.Text,
                        login = TbLogin.Text,
                        password = PasswordHasher.Hash(PbPassword.Password),
                        role = 1
                    };
                    Appdata.db.AuthUser.Add(authUser);
                    Appdata.db.SaveChanges();
                    MessageBox.Show("Успешная регистрация!", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                catch
                {
                    // Any exception from hashing, adding or saving lands here with one generic
                    // message; the page stays open in both outcomes.
                    MessageBox.Show("Ошибка при выполнении данных!", "Уведомление", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
        }

        private void BtnAuth(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new AuthPage());
        }

        private void BtnBack(object sender, MouseButtonEventArgs e)
        {
            NavigationService.Navigate(new MainPage());
        }
    }
}
