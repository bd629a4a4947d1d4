/*
 * Shows the approval window bound to the shared MainVM and starts Connect as soon as it
 * initializes. Deny closes it with the default failing exit code, and a successful Allow sets the
 * code to 0 before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NLCliElevator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainVM ViewModel { get; } = MainVM.Instance;

        public MainWindow()
        {
            DataContext = ViewModel;
            InitializeComponent();
        }

        protected override async void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            await ViewModel.Connect();
        }

        private void BtnDeny_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void BtnAllow_Click(object sender, RoutedEventArgs e)
        {
            if (!await ViewModel.AllowAsync())
            {
                // A failed elevation leaves the window open in the Error state.
                ViewModel.ErrorMessage = "Failed to elevate the client";
                return;
            }

            App.ExitCode = 0;
            Close();
        }
    }
}
