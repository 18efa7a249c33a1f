/*
 * Lists all drivers in a DataGrid loaded through GruzEntities.GetContext(). The user can delete
 * the selected drivers, edit one through ClientEditPage, or add one. Adding navigates through
 * Manager.MainFrame, while editing and the side menu use the page's NavigationService. The side
 * ListView, toggle button and background handlers follow the same navigation and visibility steps
 * as AdminOrder.
 */
using LanteLor.Pages.EditPages;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для ClientPage.xaml
    /// </summary>
    public partial class ClientPage : Page
    {
        public ClientPage()
        {
            InitializeComponent();

            // Materialised once at construction. Only BtnDelete_Click queries and binds again.
            DGridDrivers.ItemsSource = GruzEntities.GetContext().Drivers.ToList();
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new MenuPage());
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            Manager.MainFrame.Navigate(new LanteLor.Pages.EditPages.ClientEditPage());
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // All selected rows are removed. With none selected the prompt shows 0 and confirming
            // saves nothing.
            var driversForRemoving = DGridDrivers.SelectedItems.Cast<Drivers>().ToList();

            // Only an explicit No cancels the deletion.
            if (MessageBox.Show($"Вы точно хотите удалить {driversForRemoving.Count} записей?", "Внимание!",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // Removal and save use GetContext(), the same call that loaded the grid's Drivers
            // entities.
            GruzEntities.GetContext().Drivers.RemoveRange(driversForRemoving);
            GruzEntities.GetContext().SaveChanges();
            MessageBox.Show("Вы успешно удалили записи!");

            // A fresh query replaces the source so deleted drivers leave the grid.
            DGridDrivers.ItemsSource = GruzEntities.GetContext().Drivers.ToList();
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // The row button's DataContext is that row's Drivers item, which is passed to
            // ClientEditPage.
            NavigationService.Navigate(new ClientEditPage((sender as Button).DataContext as LanteLor.Drivers));
        }

        /// <summary>
        /// Runs each time the pointer enters a menu item. The seven tt_ elements collapse while the
        /// toggle is checked and show while it is not.
        /// </summary>
        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Tg_Btn.IsChecked == true)
            {
                tt_journal.Visibility = Visibility.Collapsed;
                tt_adminorder.Visibility = Visibility.Collapsed;
                tt_home.Visibility = Visibility.Collapsed;
                tt_vod.Visibility = Visibility.Collapsed;
                tt_rabota.Visibility = Visibility.Collapsed;
                tt_maps.Visibility = Visibility.Collapsed;
                tt_signout.Visibility = Visibility.Collapsed;
            }
            else
            {
                tt_adminorder.Visibility = Visibility.Visible;
                tt_journal.Visibility = Visibility.Visible;
                tt_home.Visibility = Visibility.Visible;
                tt_vod.Visibility = Visibility.Visible;
                tt_rabota.Visibility = Visibility.Visible;
                tt_maps.Visibility = Visibility.Visible;
                tt_signout.Visibility = Visibility.Visible;

            }
        }

        private void Tg_Btn_Unchecked(object sender, RoutedEventArgs e)
        {
            // Background opacity returns to 1 when the toggle is cleared. Checking it lowers
            // opacity to 0.3.
            img_bg.Opacity = 1;
        }

        private void Tg_Btn_Checked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 0.3;
        }

        private void BG_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing the toggle here raises Unchecked if it was checked, restoring the
            // background.
            Tg_Btn.IsChecked = false;
        }

        /// <summary>
        /// Compares the selected item by reference with each named ListViewItem and navigates to
        /// the matching XAML page. VodBtn opens a new instance of this page.
        /// </summary>
        private void LV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LV.SelectedItem != null)
            {
                ListViewItem LVI = LV.SelectedItem as ListViewItem;

                if (LVI == Homebtn)
                {
                    NavigationService.Navigate(new Uri("Pages/MenuPage.xaml", UriKind.Relative));
                }

                if (LVI == AdminOrderBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AdminOrder.xaml", UriKind.Relative));
                }

                if (LVI == VodBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ClientPage.xaml", UriKind.Relative));
                }

                if (LVI == HistoryBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/HistoryPage.xaml", UriKind.Relative));
                }

                if (LVI == OrdBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ZakazPage.xaml", UriKind.Relative));
                }

                

                if (LVI == ExitBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative));
                }

                if (LVI == MarshBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/DostavkaPage.xaml", UriKind.Relative));
                }

                // Resetting the selection lets the same entry be chosen again. The resulting
                // SelectionChanged call stops at the null check.
                LV.SelectedItem = null;
            }
        }
    }
}
