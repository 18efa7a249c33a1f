using OfficeOpenXml.Table;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages.EditPages
{
    /// <summary>
    /// Логика взаимодействия для AdminOrderEdit.xaml
    /// </summary>
    public partial class AdminOrderEdit : Page
    {
        /// <summary>
        /// Form for a client order (Orders). The parameterless constructor starts a new record, and
        /// the other edits the one passed in.
        /// </summary>
        private readonly Orders _currentZakaz;
        /// <summary>
        /// One log entry per page instance, added to the context on every save.
        /// </summary>
        public HistoryOperation _currentOperation = new HistoryOperation();
        public AdminOrderEdit()
        {
            InitializeComponent();
            _currentZakaz = new Orders();
            DataContext = _currentZakaz;
            // Clients and routes come from the same shared context, so the chosen entities can be
            // assigned to the order's navigation properties.
            comboclient.ItemsSource = GruzEntities.GetContext().AuthUser.ToList();
            marshBox.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
        }
        public AdminOrderEdit(Orders order)
        {
            InitializeComponent();
            _currentZakaz = order;
            DataContext = _currentZakaz;
            comboclient.ItemsSource = GruzEntities.GetContext().AuthUser.ToList();
            marshBox.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
        }







        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new AdminOrder());
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Checks the controls' text rather than the entity, because combo text and date text
            // are what the user actually filled in.
            if (string.IsNullOrWhiteSpace(comboclient.Text) || string.IsNullOrWhiteSpace(EmBox.Text) || string.IsNullOrWhiteSpace(marshBox.Text) || string.IsNullOrWhiteSpace(weightBox.Text) || string.IsNullOrWhiteSpace(carbox.Text) || string.IsNullOrWhiteSpace(datebox.Text) || string.IsNullOrWhiteSpace(TbSumma.Text))
            {
                MessageBox.Show("Заполните все поля!");
                return;
            }
            _currentOperation.user_id = Appdata.CurrentUser.id;
            _currentOperation.create_at = DateTime.Now;

            try
            {
                // An id of 0 means the record was never saved; only then is it added to the
                // context and saved first, so that the log text carries the id it gets, while
                // edits are already tracked.
                if (_currentZakaz.id == 0)
                {
                    GruzEntities.GetContext().Orders.Add(_currentZakaz);
                    GruzEntities.GetContext().SaveChanges();
                    _currentOperation.operation = $"Оформлен заказ ({_currentZakaz.id})  этим пользователем (логин){Appdata.CurrentUser.login}";
                }
                else
                {
                    _currentOperation.operation = $"Изменена запись о оформленном заказе ({_currentZakaz.id}) этим пользователем (логин){Appdata.CurrentUser.login}";
                }
                // The log entry is written with the change of an existing order.
                GruzEntities.GetContext().HistoryOperation.Add(_currentOperation);
                GruzEntities.GetContext().SaveChanges();
            }
            catch (Exception ex)
            {
                // The page stays, so the user can correct the data and save again. What this save
                // added is taken back out of the shared context, so that it breaks no later save.
                if (_currentZakaz.id == 0)
                    GruzEntities.GetContext().Entry(_currentZakaz).State = EntityState.Detached;
                GruzEntities.GetContext().Entry(_currentOperation).State = EntityState.Detached;
                MessageBox.Show(ex.Message);
                return;
            }

            MessageBox.Show("Вы успешно добавили/изменили данные");
            NavigationService.GoBack();
        }
    }
}
