using System;
using System.Windows;
using BridgeBaron.ViewModels;

namespace BridgeBaron.GUI
{
    /// <summary>
    /// Interaction logic for LoginView.xaml: the sign-in window of online play. A successful login
    /// closes it and opens the table list.
    /// </summary>
    public partial class LoginView
    {
        private readonly LoginViewModel _model;

        public LoginView()
        {
            InitializeComponent();
            _model = new LoginViewModel(Close);
            _model.LoginSuccess += LoginSuccess;
            // A remembered user fills in the password box, which has no binding.
            if (_model.CheckSavedUser())
                PasswordBox.Password = _model.Password;
            DataContext = _model;
        }

        private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            _model.Password = PasswordBox.Password;
        }

        private void LoginSuccess()
        {
            var host = new HostView
            {
                Owner = Owner,
                DataContext = HostViewModel.Instance,
            };
            host.Show();
        }

        protected override void OnClosed(EventArgs e)
        {
            _model.LoginSuccess -= LoginSuccess;
            _model.Dispose();
            base.OnClosed(e);
        }
    }
}
