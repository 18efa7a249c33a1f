/*
 * Lists the Rabota records in a grid with a running total, filters them by departure date, deletes
 * the selected rows, exports the shown rows to an Excel file with EPPlus, and moves between pages
 * through a side menu. The grid's ItemsSource is the shared state: the constructor and the filter
 * each assign a fresh List<Rabota>, the total and the export read it back, and deletion reloads it
 * through the filter. CalculateSum has to run after every ItemsSource change, or the total shows
 * the previous list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using LanteLor.Pages.EditPages;
using Microsoft.Win32;
using OfficeOpenXml; // Подключение библиотеки EPPlus для работы с Excel
using OfficeOpenXml.Style;
using System.IO;

namespace LanteLor.Pages
{
    /// <summary>
    /// Логика взаимодействия для ZakazPage.xaml
    /// </summary>
    public partial class ZakazPage : Page
    {
        public ZakazPage()
        {
            InitializeComponent();
            // The list is materialised here because ExportToExcel reads ItemsSource back as a
            // List<Rabota>.
            DGridZakaz.ItemsSource = GruzEntities.GetContext().Rabota.ToList();
            CalculateSum();
        }

        private void ListViewItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // While the toggle is checked the menu tooltips are hidden; while it is unchecked they
            // show.
            if (Tg_Btn.IsChecked == true)
            {
                tt_journal.Visibility = Visibility.Hidden;
                tt_adminorder.Visibility = Visibility.Hidden;
                tt_home.Visibility = Visibility.Hidden;
                tt_vod.Visibility = Visibility.Hidden;
                tt_rabota.Visibility = Visibility.Hidden;
                tt_maps.Visibility = Visibility.Hidden;
                tt_signout.Visibility = Visibility.Hidden;
            }
            else
            {
                tt_journal.Visibility = Visibility.Visible;
                tt_adminorder.Visibility = Visibility.Visible;
                tt_home.Visibility = Visibility.Visible;
                tt_vod.Visibility = Visibility.Visible;
                tt_rabota.Visibility = Visibility.Visible;
                tt_maps.Visibility = Visibility.Visible;
                tt_signout.Visibility = Visibility.Visible;
            }
        }
        private void Tg_Btn_Unchecked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 1;
        }

        private void Tg_Btn_Checked(object sender, RoutedEventArgs e)
        {
            img_bg.Opacity = 0.3;
        }
        private void BG_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Unchecking fires Tg_Btn_Unchecked, which restores the background's full opacity.
            Tg_Btn.IsChecked = false;
        }

        private void LV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LV.SelectedItem != null)
            {
                var selectedItem = LV.SelectedItem as ListViewItem;
                if (selectedItem == Homebtn)
                {
                    NavigationService.Navigate(new Uri("Pages/MenuPage.xaml", UriKind.Relative));
                }
                if (selectedItem == AdminOrderBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AdminOrder.xaml", UriKind.Relative));
                }
                if (selectedItem == VodBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ClientPage.xaml", UriKind.Relative));
                }
                if (selectedItem == HistoryBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/HistoryPage.xaml", UriKind.Relative));
                }
                if (selectedItem == OrdBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/ZakazPage.xaml", UriKind.Relative));
                }
                if (selectedItem == ExitBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/AuthPage.xaml", UriKind.Relative)); // Переход на страницу авторизации при выходе
                }
                if (selectedItem == MarshBtn)
                {
                    NavigationService.Navigate(new Uri("Pages/DostavkaPage.xaml", UriKind.Relative));
                }
                // Clearing the selection lets the same item be chosen again and still raise
                // SelectionChanged; the re-entry this causes stops at the null check.
                LV.SelectedItem = null;
            }
        }

        private void ExportToExcel()
        {
            var orders = DGridZakaz.ItemsSource as List<Rabota>;


            // EPPlus requires a license context before any package is created.
            ExcelPackage.LicenseContext = LicenseContext.Commercial;
            using (var package = new ExcelPackage())
            {
                var worksheet = package.Workbook.Worksheets.Add("Заказы");
                worksheet.Cells[1, 1].Value = "ID";
                worksheet.Cells[1, 2].Value = "Маршрут";
                worksheet.Cells[1, 3].Value = "Водитель";
                worksheet.Cells[1, 4].Value = "Дата отправки";
                worksheet.Cells[1, 5].Value = "Дата возвращения";
                worksheet.Cells[1, 6].Value = "ФИО клиента";
                worksheet.Cells[1, 7].Value = "Сумма";
                worksheet.Cells[1, 8].Value = "Номер заказа";

                // Row 1 holds the headers, so order i goes to row i + 2; three orders fill rows 2
                // to 4.
                for (int i = 0; i < orders.Count; i++)
                {
                    worksheet.Cells[i + 2, 1].Value = orders[i].id;
                    // Each row reads the related route, driver and client through navigation
                    // properties, one per column.
                    worksheet.Cells[i + 2, 2].Value = orders[i].Marshruts.name;
                    worksheet.Cells[i + 2, 3].Value = orders[i].Drivers.surname;
                    worksheet.Cells[i + 2, 4].Value = orders[i].dateotrp.ToString("dd.MM.yyyy"); // Форматируем DateTime
                    worksheet.Cells[i + 2, 5].Value = orders[i].datevozvrt.ToString("dd.MM.yyyy"); // Форматируем DateTime
                    worksheet.Cells[i + 2, 6].Value = orders[i].AuthUser.FullName;
                    worksheet.Cells[i + 2, 7].Value = orders[i].summa;
                    worksheet.Cells[i + 2, 8].Value = orders[i].OrderID;

                }
                // Summing nullable values skips the nulls, so a row with no sum adds nothing.
                var totalSum = orders.Sum(t => t.summa); // Объявление переменной totalSum и считывание тотал суммы

                // The total goes two rows below the last order, leaving one blank row; with three
                // orders the data ends on row 4 and the total sits on row 6, under the Сумма
                // column.
                worksheet.Cells[orders.Count + 3, 6].Value = "Общая сумма:"; // Установка заголовка в ячейку рядом с сумкой
                worksheet.Cells[orders.Count + 3, 7].Value = totalSum; // Установка посчитанной общей суммы в таблице
                                                                       // Сохранение файла
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {
                    FileName = "Отчет.xlsx",
                    Filter = "Excel Documents (*.xlsx)|*.xlsx"
                };
                // A cancelled dialog writes nothing; the package is still disposed when the using
                // block ends.
                if (saveFileDialog.ShowDialog() == true)
                {
                    FileInfo excelFile = new FileInfo(saveFileDialog.FileName);
                    package.SaveAs(excelFile);
                    MessageBox.Show("Отчет успешно сохранен!", "Успех", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        public void CalculateSum()
        {
            // The sum is taken over the grid's current items, so after filtering it covers only
            // the shown rows; sums of 100, null and 250 give 350.
            int? Summa = DGridZakaz.Items.Cast<Rabota>().Sum(t => t.summa);
            TbSumma.Text = "Общая сумма заказа: " + (Summa.HasValue ? Summa.ToString() : "0");
        }
        private void FilterButton_Click(object sender, RoutedEventArgs e)
        {
            var startDate = StartDatePicker.SelectedDate; // Запись начальной даты
            var endDate = EndDatePicker.SelectedDate; // Запись конечной даты

            // The whole table is loaded and then filtered in memory. A missing date leaves that
            // side open: with only a start date every order from that day on stays. Picker dates
            // fall at midnight, so a departure stored with a later time on the end date falls
            // outside the range.
            var filterData = GruzEntities.GetContext().Rabota.ToList().Where(order => // Условие фильрации заказов
            (!startDate.HasValue || order.dateotrp >= startDate.Value) && // Если дата не задана или дата больше или равна заданной, то фильтруем
            (!endDate.HasValue || order.dateotrp <= endDate.Value)) // Если дата не задана или дата меньше или равна заданной, то фильтруем
            .ToList(); 

            DGridZakaz.ItemsSource = filterData;
            CalculateSum();
        }
        private List<Rabota> GetData()
        {
            return GruzEntities.GetContext().Rabota.ToList();
        }
        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new MenuPage());
        }

        private void BtnEdit_Click(object sender, RoutedEventArgs e)
        {
            // The edit button sits inside a grid row, so its DataContext is the Rabota of that
            // row, which the edit page receives to change.
            NavigationService.Navigate(new ZakazEditPage((sender as Button).DataContext as Rabota));
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new ZakazEditPage());
        }

        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            // The selection is copied to a list first, so the count in the prompt and the removed
            // rows are the same set even as the grid changes.
            var rabotaForRemoving = DGridZakaz.SelectedItems.Cast<Rabota>().ToList();
            // Only an explicit No cancels; with nothing selected the prompt shows 0 and the save
            // that follows removes nothing.
            if (MessageBox.Show($"Вы точно хотите удалить {rabotaForRemoving.Count} записей?", "ВНимание!", MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            GruzEntities.GetContext().Rabota.RemoveRange(rabotaForRemoving);
            GruzEntities.GetContext().SaveChanges();
            MessageBox.Show("Вы успешно удалили записи!");
            // The list and the total are reloaded through the date filter still shown in the
            // pickers; with no dates that is the whole table.
            FilterButton_Click(sender, e);
        }

        private void ExcelBtn_Click(object sender, RoutedEventArgs e)
        {
            ExportToExcel();
        }

        private void OtchetBtn_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new OtchetEditPage());
        }
    }
}
