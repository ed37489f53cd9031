using System;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Asks the user to type a value again (e.g. the name of a database to drop) before a step that
    /// cannot be undone; OK is possible only when the input equals RequestedInputValue exactly.
    /// </summary>
    public partial class UserInputView : Window
    {
        public static readonly DependencyProperty InputValueProperty = DependencyProperty.Register(nameof(InputValue), typeof(string), typeof(UserInputView), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty RequestedInputValueProperty = DependencyProperty.Register(nameof(RequestedInputValue), typeof(string), typeof(UserInputView), new PropertyMetadata(string.Empty));

        public UserInputView()
        {
            InitializeComponent();
            Title = App.Title;
            root.DataContext = this;
            Loaded += (sender, e) => inputEditor.Focus();
        }

        public string InputValue
        {
            get => (string)GetValue(InputValueProperty);
            set => SetValue(InputValueProperty, value);
        }

        public string RequestedInputValue
        {
            get => (string)GetValue(RequestedInputValueProperty);
            set => SetValue(RequestedInputValueProperty, value);
        }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !string.IsNullOrEmpty(RequestedInputValue) && string.Equals(InputValue, RequestedInputValue, StringComparison.Ordinal);
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = true;

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
