/*
 * A smaller navigation menu than MenuPage, with four items. It shows the current user's name, dims
 * the background while the toggle is checked, and navigates by relative URI to UserMenuPage,
 * KabinetPage, OrderPage or AuthPage. Appdata.CurrentUser must already be set when the page is
 * constructed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using LanteLor;
using LanteLor.Connection;
using LanteLor.Pages;


namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для UserMenuPage.xaml
    /// </summary>
    public partial class UserMenuPage : Page
    {
        public UserMenuPage()
        {
            InitializeComponent();  
            // Appends to whatever text NameBox holds from XAML; a null CurrentUser throws and
            // stops the page from building.
            NameBox.Text += Appdata.CurrentUser.FullName;
        }

        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // The four tt_ elements show only while the toggle is unchecked, re-evaluated each
            // time the pointer enters an item.
            if (Tg_Btn.IsChecked == true)
            {
                tt_home.Visibility = Visibility.Collapsed;
                tt_vod.Visibility = Visibility.Collapsed;
                tt_rabota.Visibility = Visibility.Collapsed;
                tt_signout.Visibility = Visibility.Collapsed;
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
                    // Homebtn loads this same page again, creating a fresh instance that re-reads
                    // the user name.
                    this.NavigationService.Navigate(new Uri("Pages/UserMenuPage.xaml", UriKind.Relative));
                }
                if (item == VodBtn)
                {
                    this.NavigationService.Navigate(new Uri("Pages/KabinetPage.xaml", UriKind.Relative));
                }
                if (item == OrdBtn)
                {
                    // Loading by URI builds OrderPage through its parameterless constructor, so it
                    // starts with a new Orders.
                    this.NavigationService.Navigate(new Uri("Pages/OrderPage.xaml", UriKind.Relative));
                }
                if (item == ExitBtn)
                {
                    this.NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative));
                }
                // Clearing the selection re-raises SelectionChanged, which the null check turns
                // into a no-op, and lets the same item be picked again.
                LV.SelectedItem = null;
            }
        }
    }
}
