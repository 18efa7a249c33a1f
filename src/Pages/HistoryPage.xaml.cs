/*
 * Shows the operation log from HistoryOperation and filters it by a search term that is matched
 * against the operation text or the surname of the linked user.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;


namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для HistoryPage.xaml
    /// </summary>
    public partial class HistoryPage : Page
    {
        public HistoryPage()
        {
            InitializeComponent();
            LVHistory.ItemsSource = GruzEntities.GetContext().HistoryOperation.ToList();
        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            // A blank box, empty or only spaces, shows the full log.
            if (string.IsNullOrWhiteSpace(TbSearch.Text))
            {
                LVHistory.ItemsSource = GruzEntities.GetContext().HistoryOperation.ToList();
            }
            else
            {
                // Both sides are lowercased for a case-insensitive match; for example, the term
                // "ива" keeps rows whose surname is Иванов or whose operation text contains those
                // letters.
                LVHistory.ItemsSource = GruzEntities.GetContext().HistoryOperation.Where(x =>
                x.operation.ToLower().Contains(TbSearch.Text.ToLower()) ||
                x.AuthUser.SurName.ToLower().Contains(TbSearch.Text.ToLower())
                    ).ToList();
            }
        }
        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            // Back leads to MenuPage.
            NavigationService.Navigate(new MenuPage());
        }

    }
}
