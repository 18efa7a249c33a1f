using System;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages.EditPages
{
    /// <summary>
    /// Логика взаимодействия для ClientEditPage.xaml
    /// </summary>
    public partial class ClientEditPage : Page
    {
        /// <summary>
        /// Form for a driver (Drivers). The constructor without arguments makes a new one, and the
        /// other edits the one given.
        /// </summary>
        private readonly Drivers _currentClient;
        public HistoryOperation _currentOperation = new HistoryOperation();
        public ClientEditPage()
        {
            InitializeComponent();
            _currentClient = new Drivers();
            this.DataContext = _currentClient;
        }
        public ClientEditPage(Drivers driver)
        {
            InitializeComponent();
            _currentClient = driver;
            this.DataContext = _currentClient;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Experience is checked through TbExp, the TextBlock bound to the same property, so
            // the value is read after binding converts it.
            if (string.IsNullOrWhiteSpace(_currentClient.surname) || string.IsNullOrWhiteSpace(_currentClient.name) || string.IsNullOrWhiteSpace(_currentClient.patronymic) || string.IsNullOrWhiteSpace(TbExp.Text))
            {
                MessageBox.Show("Заполните все поля!");
                return;
            }
            _currentOperation.user_id = Appdata.CurrentUser.id;
            _currentOperation.create_at = DateTime.Now;

            try
            {
                // An id of 0 marks an unsaved driver, which is added and saved first, so that the
                // log text carries the id it gets; existing drivers are already tracked by the
                // shared context.
                if (_currentClient.id == 0)
                {
                    GruzEntities.GetContext().Drivers.Add(_currentClient);
                    GruzEntities.GetContext().SaveChanges();
                    _currentOperation.operation = $"Создана запись о водителе ({_currentClient.id})  этим пользователем (логин){Appdata.CurrentUser.login}";
                }
                else
                {
                    _currentOperation.operation = $"Изменена запись о водителе ({_currentClient.id}) этим пользователем (логин){Appdata.CurrentUser.login}";
                }
                // The log entry is saved with the change of an existing driver.
                GruzEntities.GetContext().HistoryOperation.Add(_currentOperation);
                GruzEntities.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                // The page stays, so the user can correct the data and save again. What this save
                // added is taken back out of the shared context, so that it breaks no later save.
                if (_currentClient.id == 0)
                    GruzEntities.GetContext().Entry(_currentClient).State = EntityState.Detached;
                GruzEntities.GetContext().Entry(_currentOperation).State = EntityState.Detached;
                MessageBox.Show(ex.Message);
                return;
            }
            MessageBox.Show("Вы успешно добавили/изменили данные");
            NavigationService.GoBack();
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new ClientPage());
        }
    }
}
