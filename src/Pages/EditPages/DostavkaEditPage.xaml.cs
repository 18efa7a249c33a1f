/*
 * Edits one route record, either a new Marshruts or one passed in from the list, bound as the
 * page's DataContext so the form writes straight into it. Saving checks the required fields,
 * builds a history entry stamped with the current user and time, adds a new route to the shared
 * context, and stores the route and the entry with one SaveChanges call. On failure both are
 * detached again and the page stays open; on success it goes back to the previous page.
 */
using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages.EditPages
{
    /// <summary>
    /// Логика взаимодействия для DostavkaEditPage.xaml
    /// </summary>
    public partial class DostavkaEditPage : Page
    {
        private readonly Marshruts _currentDostavka;
        public HistoryOperation _currentOperation = new HistoryOperation();
        public DostavkaEditPage()
        {
            InitializeComponent();
            _currentDostavka = new Marshruts();
            this.DataContext = _currentDostavka;
        }
        public DostavkaEditPage(Marshruts marshrut)
        {
            InitializeComponent();
            _currentDostavka = marshrut;
            this.DataContext = _currentDostavka;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // The name is checked on the entity and the other three fields on their boxes' text;
            // any blank one stops the save before the context is touched.
            if (string.IsNullOrWhiteSpace(_currentDostavka.name) || string.IsNullOrWhiteSpace(TbDalnost.Text) || string.IsNullOrWhiteSpace(TbDni.Text) || string.IsNullOrWhiteSpace(TbPrice.Text))
            {
                MessageBox.Show("Заполните все поля!");
                return;
            }
            _currentOperation.user_id = Appdata.CurrentUser.id;
            _currentOperation.create_at = DateTime.Now;
            // The log names the route by its name rather than its id, so a new route needs no
            // separate save first and goes in together with the log entry in the same SaveChanges.
            if (_currentDostavka.id == 0)
            {
                _currentOperation.operation = "Создан маршрут (" + _currentDostavka.name + ")  этим пользователем (логин)" + Appdata.CurrentUser.login;
                GruzEntities.GetContext().Marshruts.Add(_currentDostavka);
            }
            else
            {
                _currentOperation.operation = "Изменен маршрут (" + _currentDostavka.name + ") этим пользователем (логин)" + Appdata.CurrentUser.login;
            }
            try
            {
                GruzEntities.GetContext().HistoryOperation.Add(_currentOperation);
                GruzEntities.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                // The page stays, so the user can correct the data and save again. What this save
                // added is taken back out of the shared context, so that it breaks no later save.
                if (_currentDostavka.id == 0)
                    GruzEntities.GetContext().Entry(_currentDostavka).State = EntityState.Detached;
                GruzEntities.GetContext().Entry(_currentOperation).State = EntityState.Detached;
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("Вы успешно добавили/изменили данные");
            NavigationService.GoBack();
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new DostavkaPage());
        }
    }
}
