/*
 * Shows all delivery routes to a visitor who has not signed in, and sends them to the sign-in page
 * if they want to order.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для InfoPage.xaml
    /// </summary>
    public partial class InfoPage : Page
    {
        public InfoPage()
        {
            InitializeComponent();

            DocItemControl.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
        }


        private void BtnOrder_Click(object sender, RoutedEventArgs e)
        {
            // OK goes to AuthPage; Cancel, or closing the box, which also returns Cancel, leaves
            // the visitor on this page.
            switch (MessageBox.Show("Для заказа необходимо авторизоваться!", "Оформление заказа", MessageBoxButton.OKCancel))
            {
                case MessageBoxResult.OK:

                    NavigationService.Navigate(new AuthPage());
                    break;

                case MessageBoxResult.Cancel:
                    break;

            }
        }
        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new MainPage());
        }

    }
}
