using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace LanteLor.Pages.EditPages
{
    /// <summary>
    /// Логика взаимодействия для ZakazEditPage.xaml
    /// </summary>
    public partial class ZakazEditPage : Page
    {
        private readonly Rabota _currentZakaz;
       
        /// <summary>
        /// Created once per page, so every save from this page reuses the same history entry
        /// object.
        /// </summary>
        public HistoryOperation _currentOperation = new HistoryOperation();
        
        public ZakazEditPage()
        {
            InitializeComponent();
            _currentZakaz = new Rabota();
            DataContext = _currentZakaz;
            // The lists come from the same shared context that saves the record, so the selected
            // route, driver, user and order are entities that context already tracks.
            combomarsh.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
            combodriver.ItemsSource = GruzEntities.GetContext().Drivers.ToList();
            comboFio.ItemsSource = GruzEntities.GetContext().AuthUser.ToList();
            comboOrder.ItemsSource = GruzEntities.GetContext().Orders.ToList();


        }
        public ZakazEditPage(Rabota rabota)
        {
            InitializeComponent();
            _currentZakaz = rabota;
            DataContext = _currentZakaz;
            combomarsh.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
            combodriver.ItemsSource = GruzEntities.GetContext().Drivers.ToList();
            comboFio.ItemsSource = GruzEntities.GetContext().AuthUser.ToList();
            comboOrder.ItemsSource = GruzEntities.GetContext().Orders.ToList();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            

            // Every field must hold non-blank text before anything is added or written to the
            // history.
            if (string.IsNullOrWhiteSpace(combomarsh.Text) || string.IsNullOrWhiteSpace(combodriver.Text) || string.IsNullOrWhiteSpace(comboFio.Text) || string.IsNullOrWhiteSpace(dateotrpdate.Text) || string.IsNullOrWhiteSpace(datevozvrtdate.Text) || string.IsNullOrWhiteSpace(comboFio.Text) || string.IsNullOrWhiteSpace(TbSumma.Text))
            {
                MessageBox.Show("Заполните все поля!");
                return;
            }
            // The history entry records who made the change and the local time of the save.
            _currentOperation.user_id = Appdata.CurrentUser.id;
            _currentOperation.create_at = DateTime.Now;
            try
            {
                // A new job is saved first, so that the history entry carries the id it gets.
                if (_currentZakaz.id == 0)
                {
                    GruzEntities.GetContext().Rabota.Add(_currentZakaz);
                    GruzEntities.GetContext().SaveChanges();
                    _currentOperation.operation = String.Format("Создана запись о проделанной работе ({0})  этим пользователем (логин){1}",_currentZakaz.id, Appdata.CurrentUser.login);
                }
                else
                {
                    _currentOperation.operation = String.Format( "Изменена запись о проделанной работе ({0}) этим пользователем (логин){1}", _currentZakaz.id, Appdata.CurrentUser.login);
                }
                // The history entry is queued on the same context as the job record, so for an
                // edited job one SaveChanges call writes both.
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

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new ZakazPage());
        }

        private void combomarsh_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
