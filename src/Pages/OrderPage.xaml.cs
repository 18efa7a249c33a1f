/*
 * Order form page: it fills the route combo box from the database and limits weight typing to the
 * digits 1 to 3. On submit it builds an Orders record from the form, maps the weight to a fixed
 * car name, takes the sum from the chosen route's price, saves it and moves to KabinetPage. In
 * both constructors DataContext is assigned last as a new ViewModel, after bindcombo and the
 * order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для OrderPage.xaml
    /// </summary>
    public partial class OrderPage : Page
    {
        /// <summary>
        /// Evaluated on every construction; if the config has no GruzEntities entry, the lookup is
        /// null and the page throws before its constructor body runs.
        /// </summary>
        string connectionString = ConfigurationManager.ConnectionStrings["GruzEntities"].ConnectionString;
        private readonly Orders _currentOrders;
        private void OrderWeight_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed(e.Text);
        }
        private static bool IsTextAllowed(string text)
        {
            // Matches exactly one character 1, 2 or 3; each input event is checked alone, so
            // typing 1 then 2 still yields 12, which the car mapping below leaves as an empty
            // name.
            return Regex.IsMatch(text, "^[1-3]$");
        }
        public List<Marshruts> Marsh { get; set; }
        public List<Cars> Carsbox { get; set; }
        private void bindcombo()
        {
            using (GruzEntities db = new GruzEntities())
            {
                Marsh = db.Marshruts.ToList();
                DataContext = Marsh;
            }
        }
        public OrderPage(Orders order)
        {
            InitializeComponent();
            _currentOrders = order;
            bindcombo();
            DataContext = _currentOrders;
            DataContext = new ViewModel();
            marshrutname.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();

        }
        public OrderPage()
        {
            InitializeComponent();
           bindcombo();
            _currentOrders = new Orders();
            DataContext = _currentOrders;
            DataContext = new ViewModel();
            marshrutname.ItemsSource = GruzEntities.GetContext().Marshruts.ToList();
        }   
        private void OrderBtn_Click(object sender, RoutedEventArgs e)
        {   
            using (new GruzEntities())
            {
                string userId = userid.Text; 
                string userEmail = useremail.Text;
                var selectedMarshrutValue = marshrutname.SelectedValue; 
                // Blank weight becomes 0 so the conversion does not throw; the blank text is still
                // rejected by the check below before anything is saved.
                int weightValue = string.IsNullOrWhiteSpace(orderweight.Text) ? 0 : Convert.ToInt32(orderweight.Text);
                string cars = "";
                // Weights 1, 2 and 3 each pick one car name; any other value keeps the empty
                // string.
                if (weightValue == 1)
                {
                    cars = "Газель";
                }
                if (weightValue == 2)
                {
                    cars = "Фермер";
                }
                if (weightValue == 3)
                {
                    cars = "Грузовик";
                }
                DateTime? selectedDate = orderdate.SelectedDate; 
                // userid and the route are not part of this check; non-numeric userid text makes
                // Convert.ToInt32 throw into the general catch below.
                if (string.IsNullOrWhiteSpace(userEmail) || string.IsNullOrWhiteSpace(orderweight.Text) || selectedDate == null)
                {
                    MessageBox.Show("Пожалуйста, заполните все поля.");
                    return;
                }
                try
                {
                    using (var db = new GruzEntities())
                    {
                        // A null SelectedValue converts to 0; if no route has that id,
                        // selectedMarshrut is null and reading its price throws, which the general
                        // catch reports.
                        int selectedMarshrutId = Convert.ToInt32(selectedMarshrutValue);
                        Marshruts selectedMarshrut = db.Marshruts.FirstOrDefault(m => m.id == selectedMarshrutId);
                        Orders newRecord = new Orders()
                        {
                            AuthUserId = Convert.ToInt32(userId),
                            email = userEmail,
                            marshrutId = selectedMarshrutId, 
                            weight = weightValue, 
                            carname = cars,
                            date = selectedDate.Value, 
                            sum = selectedMarshrut.price 
                        };  
                        db.Orders.Add(newRecord);  
                        // SaveChanges returns the number of rows written, so 0 means nothing was
                        // stored and the page stays open.
                        if (db.SaveChanges() > 0)
                        {   
                            MessageBox.Show("Данные успешно добавлены.");

                            NavigationService.Navigate(new KabinetPage());
                        }
                        else
                        {   
                            MessageBox.Show("Ошибка при добавлении данных.");
                        }
                    }
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException ex)
                { 
                    // The database error is often two levels down inside DbUpdateException, so the
                    // innermost message is shown when present and the exception's own message
                    // otherwise.
                    MessageBox.Show("Ошибка базы данных: " + (ex.InnerException?.InnerException?.Message ?? ex.Message));
                }
                catch (Exception ex)
                {  
                    MessageBox.Show("Общая ошибка: " + ex.Message);
                }
            }
        }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new UserMenuPage());
        }
    }
}
