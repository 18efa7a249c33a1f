using System;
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
        public ClientEditPage(Drivers cl)
        {
            InitializeComponent();
            _currentClient = cl;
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

            // An id of 0 marks an unsaved driver, which is added once; existing drivers are
            // already tracked by the shared context.
            if (_currentClient.id == 0)
            {
                // At this point a new driver's id is still 0, so the log text shows "(0)".
                _currentOperation.operation = $"Создана запись о водителе ({_currentClient.id})  этим пользователем (логин){Appdata.CurrentUser.login}";
                GruzEntities.GetContext().Drivers.Add(_currentClient);
            }
            else
            {
                _currentOperation.operation = $"Изменена запись о водителе ({_currentClient.id}) этим пользователем (логин){Appdata.CurrentUser.login}";
            }
            try
            {
                // The change and its log entry are saved together by one SaveChanges call.
                GruzEntities.GetContext().HistoryOperation.Add(_currentOperation);
                GruzEntities.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
            // Shown even when saving failed, because the catch above does not return.
            MessageBox.Show("Вы успешно добавили/изменили данные");
            NavigationService.GoBack();
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new ClientPage());
        }
    }
}
