/*
 * The main window stores its frame in Manager for other code to reach, then shows MainPage in that
 * frame.
 */
using System.Windows;
using LanteLor.Pages;

namespace LanteLor
{
    /// <summary>
    /// Логика взаимодействия для MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Manager.MainFrame = MainFrame;
            MainFrame.Navigate(new MainPage());
        }
    }
}
