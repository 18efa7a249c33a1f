/*
 * Lists orders in a DataGrid and lets the user delete them, open an edit page for one, or hand one
 * to a driver. Orders are loaded through GruzEntities.GetContext() into the cached _orders list.
 * Selecting a grid row sets SelectedOrder. BtnReady_Click then asks DriverSelection for a driver
 * and, in a separate GruzEntities context, saves a Rabota row built from the order. It then
 * deletes the order and drops it from _orders. A side ListView navigates to other pages, and a
 * toggle button dims the background and changes which tt_ elements are shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using LanteLor.Pages.EditPages;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для AdminOrder.xaml
    /// </summary>
    public partial class AdminOrder : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Each set raises PropertyChanged so bound controls pick up the new date. If it is never
        /// set, it keeps default(DateTime), DateTime.MinValue, and that value is written to
        /// Rabota.datevozvrt.
        /// </summary>
        public DateTime SelectedDateVozvrt
        {
            get => _selectedDateVozvrt;
            set
            {
                _selectedDateVozvrt = value;
                OnPropertyChanged(nameof(SelectedDateVozvrt));
            }
        }

        private DateTime _selectedDateVozvrt;

        /// <summary>
        /// The list bound to the grid. It is a plain List, so code that removes items from it must
        /// call DGridOrders.Items.Refresh() for the grid to show the change.
        /// </summary>
        private List<LanteLor.Orders> _orders;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public AdminOrder()
        {
            InitializeComponent();

            // Materialises every order at construction. Rows added elsewhere appear only after the
            // list is queried and bound again.
            _orders = GruzEntities.GetContext().Orders.ToList();
            DGridOrders.ItemsSource = _orders;

            // Обновим DataGrid, чтобы изменения отобразились
            DGridOrders.Items.Refresh();
        }
        /// <summary>
        /// Set by OrdersGrid_SelectionChanged and cleared after a successful move to Rabota.
        /// BtnReady_Click reads only this property, not the grid.
        /// </summary>
        public Orders SelectedOrder { get; set; }

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new MenuPage());
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new AdminOrderEdit());
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // All selected rows are taken, not just SelectedItem. With no rows selected the count
            // is 0, and confirming removes and saves nothing.
            var ordersForRemoving = DGridOrders.SelectedItems.Cast<Orders>().ToList();

            // Only an explicit No cancels. Any other result goes on to delete.
            if (MessageBox.Show($"Вы точно хотите удалить {ordersForRemoving.Count} записей?", "Внимание!",
                MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }

            // Removal and save use GruzEntities.GetContext(), the same call that supplied the
            // grid's entities at construction.
            GruzEntities.GetContext().Orders.RemoveRange(ordersForRemoving);
            GruzEntities.GetContext().SaveChanges();
            MessageBox.Show("Вы успешно удалили записи!");

            // Queries again and replaces _orders, so the deleted rows leave the grid and later
            // removals in BtnReady_Click act on the list actually shown.
            _orders = GruzEntities.GetContext().Orders.ToList();
            DGridOrders.ItemsSource = _orders;
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // The edit button sits inside a grid row, so its DataContext is that row's Orders
            // item, which is handed to AdminOrderEdit.
            NavigationService.Navigate(new AdminOrderEdit((sender as Button).DataContext as Orders));
        }

        /// <summary>
        /// Runs each time the pointer enters a menu item. All seven tt_ elements are collapsed
        /// while the toggle is checked and made visible while it is not.
        /// </summary>
        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Tg_Btn.IsChecked == true)
            {
                tt_journal.Visibility = Visibility.Collapsed;
                tt_adminorder.Visibility = Visibility.Collapsed;
                tt_home.Visibility = Visibility.Collapsed;
                tt_vod.Visibility = Visibility.Collapsed;
                tt_rabota.Visibility = Visibility.Collapsed;
                tt_maps.Visibility = Visibility.Collapsed;
                tt_signout.Visibility = Visibility.Collapsed;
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
            // Full opacity when the toggle is off. Tg_Btn_Checked lowers it to 0.3.
            img_bg.Opacity = 1;
        }

        private void Tg_Btn_Checked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 0.3;
        }

        private void BG_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unchecking here raises Unchecked on a checked toggle, which restores the background
            // opacity through Tg_Btn_Unchecked.
            Tg_Btn.IsChecked = false;
        }

        /// <summary>
        /// Compares the selected item by reference with each named ListViewItem and navigates by a
        /// relative XAML URI for the match. Choosing AdminOrderBtn loads a new instance of this
        /// page, which reloads the orders.
        /// </summary>
        private void LV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LV.SelectedItem != null)
            {
                ListViewItem LVI = LV.SelectedItem as ListViewItem;

                if (LVI == Homebtn)
                {
                    NavigationService.Navigate(new Uri("Pages/MenuPage.xaml", UriKind.Relative));
                }

                if (LVI == AdminOrderBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AdminOrder.xaml", UriKind.Relative));
                }

                if (LVI == VodBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ClientPage.xaml", UriKind.Relative));
                }

                if (LVI == HistoryBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/HistoryPage.xaml", UriKind.Relative));
                }

                if (LVI == OrdBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ZakazPage.xaml", UriKind.Relative));
                }

                

                if (LVI == ExitBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative));
                }
                if (LVI == MarshBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/DostavkaPage.xaml", UriKind.Relative));
                }

                // Clearing the selection lets the same item be picked again. It also raises
                // SelectionChanged once more, which the null check turns into a no-op.
                LV.SelectedItem = null;
            }
        }
        /// <summary>
        /// Filled from DriverSelection when that dialog returns true. Its id becomes
        /// Rabota.iddriver.
        /// </summary>
        public Drivers SelectedDriver { get; set; } // Храним выбранного водителя
        private void BtnReady_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedOrder == null)
            {
                MessageBox.Show("Выберите заказ из списка!");
                return;
            }

            // The page is passed to the dialog, and ShowDialog blocks. A false or null result
            // skips the whole transfer.
            var driverWindow = new DriverSelection(this);
            if (driverWindow.ShowDialog() == true)
            {
                SelectedDriver = driverWindow.SelectedDriver;

                
                {
                    
                    try
                    {
                        // A new context separate from GetContext() is used. The Rabota insert and
                        // Orders delete run in it, and it is disposed when the block ends.
                        using (var context = new GruzEntities())
                        {
                            // Example: an order with id 5, marshrutId 2 and sum 1500 becomes a
                            // Rabota row with OrderID 5, idmarshrut 2 and summa 1500. Its dateotrp
                            // is the order date, and datevozvrt is SelectedDateVozvrt.
                            Rabota newOrder = new Rabota
                            {
                                idmarshrut = SelectedOrder.marshrutId,
                                iddriver = SelectedDriver.id,
                                datevozvrt = SelectedDateVozvrt,
                                dateotrp = SelectedOrder.date,
                                userid = SelectedOrder.AuthUserId,
                                summa = SelectedOrder.sum,
                                OrderID = SelectedOrder.id
                               
                            };
                            context.Rabota.Add(newOrder);
                            // The insert is saved on its own first. The order is looked up and
                            // deleted only after this save reports at least one written row.
                            if (context.SaveChanges() > 0)
                            {
                                MessageBox.Show($"Отправка заказа {SelectedOrder.id} в Rabota");
                                // SelectedOrder was loaded through GetContext(), so the same row
                                // is fetched again by key in this context before it can be removed
                                // here.
                                var orderForDelete = context.Orders.Find(SelectedOrder.id);
                                
                                if (orderForDelete != null)
                                {
                                    context.Orders.Remove(orderForDelete);
                                    if (context.SaveChanges() > 0)
                                    {
                                        // Removal from the database and from _orders are separate
                                        // steps. The grid is refreshed because _orders raises no
                                        // change events.
                                        _orders.Remove(SelectedOrder);
                                        DGridOrders.Items.Refresh();
                                        SelectedOrder = null;
                                        MessageBox.Show("Заказ успешно удален из Orders!");
                                    }
                                
                        }
                            }
                            else
                            {
                                MessageBox.Show("Ошибка при добавлении данных.");
                            }

                            
                    }
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException dbEx)
                {
                        // Частный случай для ошибок базы данных
                        MessageBox.Show("Ошибка базы данных: " + (dbEx.InnerException?.InnerException?.Message ?? dbEx.Message));
                }
                catch (Exception ex)
                {
                        // Общее исключение
                        MessageBox.Show("Общая ошибка: " + ex.Message);
                    }
                }
                


            }
        }

        /// <summary>
        /// With several rows selected, only SelectedItem, the first of them, becomes SelectedOrder.
        /// It is null when nothing is selected.
        /// </summary>
        private void OrdersGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SelectedOrder = DGridOrders.SelectedItem as Orders;
        }

    }
}
