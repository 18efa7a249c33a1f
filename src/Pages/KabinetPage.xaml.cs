/*
 * Personal page for a signed-in user: it lists that user's orders with their routes, lets the user
 * delete them or start a new one, and sets the current user for the rest of the app. The user id
 * is read as text from GetCurrentUserId, both by LoadOrders and by the constructor's user lookup,
 * so that element must hold an integer when the page is built. Orders are read and deleted through
 * short-lived GruzEntities contexts, while the user is looked up through Appdata.db.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для KabinetPage.xaml
    /// </summary>
    public partial class KabinetPage : Page
    {
        private AuthUser _currentUser = new AuthUser();

        public KabinetPage()
        {
            InitializeComponent();

            // Runs before the user lookup; both parse the same text, so a non-integer already
            // fails here, with the exception from int.Parse.
            LoadOrders();
            int currentUserId = Convert.ToInt32(GetCurrentUserId.Text);
            // The user is reloaded from the database. The display name is the user's FullName:
            // surname, a space, then first name.
            var currentUser = Appdata.db.AuthUser.FirstOrDefault(u => u.id == currentUserId);
            if (currentUser != null)
            {
                Appdata.CurrentUser = currentUser;
                (Application.Current as App).FullName = currentUser.FullName;
            }

            // If no user has that id, Appdata.CurrentUser keeps its earlier value and the page
            // binds to that.
            this.DataContext = Appdata.CurrentUser;

        }

        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Tg_Btn.IsChecked == true)
            {
                tt_home.Visibility = Visibility.Hidden;
                tt_vod.Visibility = Visibility.Hidden;
                tt_rabota.Visibility = Visibility.Hidden;
                tt_signout.Visibility = Visibility.Hidden;

            }
            else
            {
                tt_home.Visibility = Visibility.Visible;
                tt_vod.Visibility = Visibility.Visible;
                tt_rabota.Visibility = Visibility.Visible;
                tt_signout.Visibility = Visibility.Visible;


            }
        }
        private void Tg_Btn_Unchecked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 1;
        }
        private void Tg_Btn_Checked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 0.3;
        }

        private void BG_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Tg_Btn.IsChecked = false;
        }

        private void LV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LV.SelectedItem != null)
            {
                ListViewItem item = LV.SelectedItem as ListViewItem;

                if (item == Homebtn)
                {
                    NavigationService.Navigate(new Uri("Pages/UserMenuPage.xaml", UriKind.Relative));
                }
                if (item == VodBtn)
                {

                    // VodBtn reopens this page, which loads the orders again.
                    NavigationService.Navigate(new Uri("Pages/KabinetPage.xaml", UriKind.Relative));
                }
                if (item == OrdBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/OrderPage.xaml", UriKind.Relative));
                }
                if (item == ExitBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative));
                }
                // Clearing the selection lets an item be chosen twice in a row; the
                // SelectionChanged it raises sees null and returns.
                LV.SelectedItem = null;
            }
        }
        private void LoadOrders()
        {
            string currentUserString = GetCurrentUserId.Text;
            using (GruzEntities dbContext = new GruzEntities())
            {

                int currentUserId = int.Parse(currentUserString);

                // Include loads each order's route in the same query, so the grid can still show
                // it after the context is disposed at the end of the using block.
                var ordersForUser = dbContext.Orders.Include("Marshruts")
                       .Where(o => o.AuthUserId == currentUserId)
                       .ToList();

                DGridZakaz.ItemsSource = ordersForUser;

            }
        }
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new OrderPage());
        }
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // A context of its own: the shared one stays open for the other pages.
            using (GruzEntities context = new GruzEntities())
            {
                var orders = DGridZakaz.SelectedItems.Cast<Orders>().ToList();
                if (MessageBox.Show($"Вы точно хотите удалить {orders.Count} записей?",
                                    "Внимание!", MessageBoxButton.YesNo) == MessageBoxResult.No)
                {
                    return;
                }

                // The grid's orders came from LoadOrders' disposed context, so they are found again
                // by id in this one.
                var ids = orders.Select(o => o.id).ToList();
                // With orders 5 and 9 selected, ids is [5, 9], and only those two rows are loaded
                // here and marked for deletion.
                context.Orders.RemoveRange(context.Orders.Where(o => ids.Contains(o.id)));
                context.SaveChanges();
                MessageBox.Show("Вы успешно удалили записи!");

                // Rebuilds the grid from a fresh context, so the deleted orders disappear.
                LoadOrders();
            }
        }


        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new UserMenuPage());
        }
    }
}
