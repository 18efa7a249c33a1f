/*
 * Landing page whose three buttons each create a fresh page (registration, sign-in or InfoPage)
 * and navigate to it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using LanteLor.Connection;
using LanteLor.Pages;


namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для MainPage.xaml
    /// </summary>
    public partial class MainPage : Page
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void RegBtn_Click_1(object sender, RoutedEventArgs e)
        {
            // NavigationService is null until the page is hosted in a frame or navigation window,
            // so these handlers depend on that hosting.
            NavigationService.Navigate(new RegPage());
        }

        private void AuthBtn_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new AuthPage());
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new InfoPage());
        }
    }



}
