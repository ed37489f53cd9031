using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// Lets the user choose the role a user or group has in the current project; OK is possible when
    /// the role differs from the present one.
    /// </summary>
    public partial class ManageRolePermissionView : Window
    {
        public static readonly DependencyProperty SelectedRoleProperty = DependencyProperty.Register(nameof(SelectedRole), typeof(SchemaRole), typeof(ManageRolePermissionView), new PropertyMetadata(SchemaRole.Reader));

        public ManageRolePermissionView(Permission permission)
        {
            InitializeComponent();
            Title = App.Title;
            Permission = permission;
            SelectedRole = permission.Role;
            root.DataContext = this;
        }

        public Permission Permission { get; }

        /// <summary>
        /// The roles a project member can have.
        /// </summary>
        public IEnumerable<SchemaRole> Roles { get; } = new[] { SchemaRole.Lecturer, SchemaRole.Reader, SchemaRole.Writer };

        public SchemaRole SelectedRole
        {
            get => (SchemaRole)GetValue(SelectedRoleProperty);
            set => SetValue(SelectedRoleProperty, value);
        }

        private void Confirm_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = SelectedRole != Permission.Role;
        }

        private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = true;

        private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = false;
    }
}
