using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages.EditPages
{
    /// <summary>
    /// Логика взаимодействия для OtchetEditPage.xaml
    /// </summary>
    public partial class OtchetEditPage : Page
    {
        private readonly Otchet _currentOtchet;

        public OtchetEditPage()
        {
            InitializeComponent();
            _currentOtchet = new Otchet();
            DataContext = _currentOtchet;
        }
        public OtchetEditPage(Otchet otchet)
        {
            InitializeComponent();
            _currentOtchet = otchet;
            DataContext = _currentOtchet;

        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {

            // Only checks that the month and amount boxes hold non-blank text; their content is
            // not parsed or range-checked here.
            if (string.IsNullOrWhiteSpace(monthtext.Text) || string.IsNullOrWhiteSpace(summatext.Text))
            {
                MessageBox.Show("Заполните все поля!");
                return;
            }
            // An id of 0 marks a report not yet in the database, so only then is it added; an
            // existing one is edited in place and saved by the same SaveChanges call.
            if (_currentOtchet.id == 0)
            {
                GruzEntities.GetContext().Otchet.Add(_currentOtchet);
            }
            try
            {
                GruzEntities.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                // The page stays, so the user can correct the data and save again. What this save
                // added is taken back out of the shared context, so that it breaks no later save.
                if (_currentOtchet.id == 0)
                    GruzEntities.GetContext().Entry(_currentOtchet).State = EntityState.Detached;
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("Вы успешно добавили/изменили данные");
            NavigationService.GoBack();

        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }
    }
}
