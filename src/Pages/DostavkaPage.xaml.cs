/*
 * Lists delivery routes (Marshruts) in a grid, lets the user delete the selected ones, and opens
 * an edit page to add or change one. The grid is filled from GruzEntities.GetContext(), and
 * deletions go through the same accessor before the grid is queried again. The rest of the class
 * drives a side menu. Tg_Btn expands it, which dims img_bg and hides the tt_ elements on hover, a
 * click on the background collapses it, and picking an item in LV navigates to another page.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для DostavkaPage.xaml
    /// </summary>
    public partial class DostavkaPage : Page
    {
        public DostavkaPage()
        {
            InitializeComponent();
            // ToList runs the query once, so the grid holds a snapshot; database changes show only
            // when ItemsSource is set again, as BtnDelete_Click does.
            DGridDostavka.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
            DGridDostavka.Items.Refresh();

        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new MenuPage());

        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // No argument here, so the edit page starts without a route, unlike BtnEdit_Click.
            NavigationService.Navigate(new EditPages.DostavkaEditPage());
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // Selected rows are cast to Marshruts; with nothing selected the list is empty and the
            // prompt asks about 0 records.
            var MarshrutsForRemoving = DGridDostavka.SelectedItems.Cast<Marshruts>().ToList();
            if (MessageBox.Show($"Вы точно хотите удалить {MarshrutsForRemoving.Count} записей?",
                "Внимание!", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // These entities were loaded through GetContext() in the constructor or the last
                // reload, the same accessor used here to remove them.
                GruzEntities.GetContext().Marshruts.RemoveRange(MarshrutsForRemoving);
                GruzEntities.GetContext().SaveChanges();
                MessageBox.Show("Вы успешно удалили записи!");

                // Querying again drops the deleted rows from the grid.
                DGridDostavka.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
            }
        }
        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // The button sits inside a grid row, so its DataContext is that row's Marshruts, which
            // the edit page receives.
            NavigationService.Navigate(new EditPages.DostavkaEditPage((sender as Button).DataContext as Marshruts));
        }

        
        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // All seven tt_ elements switch together: hidden while Tg_Btn is checked, visible
            // otherwise.
            if (Tg_Btn.IsChecked == true)
            {
                tt_adminorder.Visibility = Visibility.Hidden;
                tt_journal.Visibility = Visibility.Hidden;
                tt_home.Visibility = Visibility.Hidden;
                tt_vod.Visibility = Visibility.Hidden;
                tt_rabota.Visibility = Visibility.Hidden;
                tt_maps.Visibility = Visibility.Hidden;
                tt_signout.Visibility = Visibility.Hidden;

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
            img_bg.Opacity = 1;
        }
        private void Tg_Btn_Checked(object sender, RoutedEventArgs e)
        {
            // Checked dims img_bg to 30% opacity; Tg_Btn_Unchecked sets it back to 1.
            img_bg.Opacity = 0.3;
        }

        private void BG_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unchecking raises Tg_Btn_Unchecked, so a click on the background also restores
            // img_bg.
            Tg_Btn.IsChecked = false;
        }

        private void LV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LV.SelectedItem != null)
            {
                // A selected object that is not a ListViewItem gives null here and matches no
                // button.
                ListViewItem item = LV.SelectedItem as ListViewItem;
                if (item == Homebtn)
                {
                    NavigationService.Navigate(new Uri("Pages/MenuPage.xaml", UriKind.Relative));
                }
                if (item == AdminOrderBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/AdminOrder.xaml", UriKind.Relative));
                }
                if (item == VodBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/ClientPage.xaml", UriKind.Relative));
                }
                if (item == HistoryBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/HistoryPage.xaml", UriKind.Relative));
                }
                if (item == OrdBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/ZakazPage.xaml", UriKind.Relative));
                }
                if (item == ExitBtn)
                {

                    NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative));
                }
                if (item == MarshBtn)
                {

                    // MarshBtn leads back to this page, so choosing it loads a new instance with a
                    // freshly queried grid.
                    NavigationService.Navigate(new Uri("Pages/DostavkaPage.xaml", UriKind.Relative));
                }
                // Clearing the selection lets the same item be chosen again; the SelectionChanged
                // this raises sees null and does nothing.
                LV.SelectedItem = null;
            }
        }

    }
}
