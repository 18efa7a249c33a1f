/*
 * Modal window that asks for a driver and exposes the choice as SelectedDriver once it closes with
 * DialogResult true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для DriverSelection.xaml
    /// </summary>
    public partial class DriverSelection : Window
    {
        public AdminOrder ParentPage { get; set; }
        public Drivers SelectedDriver { get; private set; }

        public DriverSelection(AdminOrder parent)
        {
            InitializeComponent();

            combodriver.ItemsSource = GruzEntities.GetContext().Drivers.ToList();
            ParentPage = parent;
            // Bindings in the window resolve against the calling AdminOrder page, not the window
            // itself.
            this.DataContext = ParentPage;

            datepickervozvrt.SelectedDate = DateTime.Today;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog and hands false back to
            // the caller.
            this.DialogResult = false;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            SelectedDriver = combodriver.SelectedItem as Drivers;
            if (SelectedDriver == null)
            {
                MessageBox.Show("Выберите водителя из списка!");
                // Without a driver the window stays open and DialogResult is left unset.
                return;
            }


            this.DialogResult = true;
            this.Close();
        }
    }
}
