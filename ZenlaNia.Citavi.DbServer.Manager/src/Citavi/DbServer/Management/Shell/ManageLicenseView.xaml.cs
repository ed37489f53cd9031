/*
 * A WPF dialog for adding and removing server database licenses and for switching per-seat
 * licensing on or off for a selected user. Each changing handler sets IsUpdating and
 * UpdateMessage, awaits a Server call, then updates the in-memory license list. Its finally block
 * clears IsUpdating and forces a command requery. Failures are sent to Telemetry and shown in a
 * message box. While IsUpdating is true, Add and Remove are disabled, the per-user Checked and
 * Unchecked handlers return early, and closing the window is refused.
 */
using Microsoft.Win32;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DbServer.Management.Shell.Properties;
using ZenlaNia.Citavi.Licensing;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
   public partial class ManageLicenseView : Window
   {

      #region Constructors

      public ManageLicenseView(Server server)
      {
         InitializeComponent();
         
         // The shop URL setting is shown here, and the same setting is what BrowseToCommand opens.
         this.txbShop.Text = Properties.Settings.Default.ManualURLShop;
         this.Title = App.Title;
         // Bindings under root resolve against this window, so XAML reads the dependency
         // properties below directly.
         this.root.DataContext = this;
         Server = server;
         // Each add or remove on the license list re-reads SettingsButton's Visibility binding, so
         // the button follows the current licenses.
         Server.Database.Licence.Items.CollectionChanged += (o, e) =>
         {
            this.SettingsButton.GetBindingExpression(UIElement.VisibilityProperty).UpdateTarget();
         };
      }

      #endregion

     #region Properties

      public Server Server
      {
         get => (Server)GetValue(ServerProperty);
         set => SetValue(ServerProperty, value);
      }
      public static readonly DependencyProperty ServerProperty =
         DependencyProperty.Register("Server", typeof(Server), typeof(ManageLicenseView), new PropertyMetadata(null));

      public DbServerLicense CurrentLicense
      {
         get => (DbServerLicense)GetValue(CurrentLicenseProperty);
         set => SetValue(CurrentLicenseProperty, value);
      }
      public static readonly DependencyProperty CurrentLicenseProperty =
         DependencyProperty.Register("CurrentLicense", typeof(DbServerLicense), typeof(ManageLicenseView), new PropertyMetadata(null));

      public User CurrentUser
      {
         get => (User)GetValue(CurrentUserProperty);
         set => SetValue(CurrentUserProperty, value);
      }
      public static readonly DependencyProperty CurrentUserProperty =
         DependencyProperty.Register("CurrentUser", typeof(User), typeof(ManageLicenseView), new PropertyMetadata(null));

      public bool IsUpdating
      {
         get => (bool)GetValue(IsUpdatingProperty);
         set => SetValue(IsUpdatingProperty, value);
      }
      public static readonly DependencyProperty IsUpdatingProperty =
         DependencyProperty.Register("IsUpdating", typeof(bool), typeof(ManageLicenseView), new PropertyMetadata(false));

      public string UpdateMessage
      {
         get => (string)GetValue(UpdateMessageProperty);
         set => SetValue(UpdateMessageProperty, value);
      }
      public static readonly DependencyProperty UpdateMessageProperty =
         DependencyProperty.Register("UpdateMessage", typeof(string), typeof(ManageLicenseView), new PropertyMetadata(null));

      #endregion

      #region Event Handling

      /// <summary>
      /// Setting DialogResult on a modal window closes it.
      /// </summary>
      private void Confirm_Executed(object sender, ExecutedRoutedEventArgs e) => DialogResult = true;

      private void Add_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = Server != null && !IsUpdating;
      private async void Add_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         var selectLicenseDialog = new OpenFileDialog
         {
            Filter = ZenlaNia.Resources.FileDialogFilters.CitaviDBServerLicense,
            InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop)
         };

         if (selectLicenseDialog.ShowDialog(this).Value)
         {
            try
            {
               IsUpdating = true;
               UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

               // The parsed data in licenseData is used twice: it builds the license object here
               // and is sent unchanged to the server below.
               var licenseData = StorageProvider.LoadFromString(selectLicenseDialog.FileName);
               var license = DbServerLicense.GetLicense(licenseData);

               // A major version of 0 skips this check. Otherwise a license older than the
               // engine's database major version is rejected, e.g. license 5 against database 6.
               // The return still runs finally, which clears IsUpdating.
               if (license.MajorVersion != 0 && license.MajorVersion < CitaviEngine.DBVersion.Major)
               {
                  var dialog = new InvalidLicenseMajorVersionView(license.MajorVersion)
                  {
                     Owner = this
                  };
                  dialog.ShowDialog();
                  return;
               }

               // Concurrent and concurrent-reader licenses cannot be mixed. A new license with
               // ConcurrentCount > 0 is refused if any existing item has ConcurrentReaderCount >
               // 0, and the reverse also applies. A license with both counts at zero always
               // passes.
               if ((license.ConcurrentCount > 0 && Server.Database.Licence.Items.Any(i => i.ConcurrentReaderCount > 0)) ||
                   (license.ConcurrentReaderCount > 0 && Server.Database.Licence.Items.Any(i => i.ConcurrentCount > 0)))
               {
                  var invalidLicenseCombinationWarningView = new InvalidLicenseCombinationView
                  {
                     Owner = this
                  };
                  invalidLicenseCombinationWarningView.ShowDialog();
                  return;
               }

               // The server is updated before the local list. If this call throws, the license is
               // never added to Items.
               await Server.CreateDatabaseLicenseAsync(licenseData, license, CancellationToken.None);

               Server.Database.Licence.Items.Add(license);
            }
            catch (Exception exception)
            {
               Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.DBServerManager);
               MessageBox.Show(this, exception.Message, App.Title);
            }
            finally
            {
               IsUpdating = false;
               // WPF does not requery commands when a dependency property changes. This forces
               // Add_CanExecute and Remove_CanExecute to read the cleared IsUpdating again.
               CommandManager.InvalidateRequerySuggested();
            }
         }
      }

      /// <summary>
      /// Process.Start with a URL opens it through the shell's default handler.
      /// </summary>
      private void BrowseToCommand_Executed(object sender, ExecutedRoutedEventArgs e) => Process.Start(Properties.Settings.Default.ManualURLShop);

      private void Remove_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = Server != null && CurrentLicense != null && !IsUpdating;
      private async void Remove_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         try
         {
            IsUpdating = true;
            UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

            // Removal is blocked if the remaining per-seat capacity would fall below the seats in
            // use. For example, with 10 seats in total, 4 of them on this license and 7 used, 7 >
            // 10 − 4, so the user gets a message formatted with required and nothing is dropped.
            if (Server.Database.Licence.UsedPerSeatLicenceCount > Server.Database.Licence.PerSeatLicenceCount - CurrentLicense.PerSeatCount)
            {
               var required = Server.Database.Licence.UsedPerSeatLicenceCount + (Server.Database.Licence.PerSeatLicenceCount - CurrentLicense.PerSeatCount);
               MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_ReduceLicenceCount.FormatString(required), App.Title);
               return;
            }

            // The license is dropped on the server first and removed locally only after success.
            // CurrentLicense is read again after the await, so it must still name the same item.
            await Server.DropDatabaseLicenseAsync(CurrentLicense, CancellationToken.None);
            
            Server.Database.Licence.Items.Remove(CurrentLicense);
         }
         catch (Exception exception)
         {
            Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.DBServerManager);
            MessageBox.Show(this, exception.Message, App.Title);
         }
         finally
         {
            IsUpdating = false;
            CommandManager.InvalidateRequerySuggested();
         }
      }

      private void Settings_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         var dialog = new ManageLicenseSettingsView
         {
            Owner = this
         };
         dialog.ShowDialog();
      }

      private async void CheckedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         // This guard prevents a second overlapping server call and ignores the command when no
         // user is selected.
         if (IsUpdating || CurrentUser is null) return;

         try
         {
            IsUpdating = true;
            UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

            await Server.ChangeUserLicenseAsync(CurrentUser, true, CancellationToken.None);
         }
         catch (Exception exception)
         {
            Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.DBServerManager);
            MessageBox.Show(this, exception.Message, App.Title);
         }
         finally
         {
            IsUpdating = false;
            CommandManager.InvalidateRequerySuggested();
            // The used-seat count is recomputed in finally from every user's CanUsePerSeatLicence
            // flag, so it is refreshed even when the server call fails.
            Server.Database.Licence.UsedPerSeatLicenceCount = Server.Database.Users.Count(us => us.CanUsePerSeatLicence);
         }
      }

      private async void UncheckedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         // This handler mirrors CheckedCommand_Executed, except that it passes false to
         // ChangeUserLicenseAsync.
         if (IsUpdating || CurrentUser is null) return;

         try
         {
            IsUpdating = true;
            UpdateMessage = ZenlaNia.Resources.DbServerManager.DbServerManager_RunChanges;

            await Server.ChangeUserLicenseAsync(CurrentUser, false, CancellationToken.None);
         }
         catch (Exception exception)
         {
            Telemetry.TrackException(exception, exceptionFlow: ExceptionFlow.DBServerManager);
            MessageBox.Show(this, exception.Message, App.Title);
         }
         finally
         {
            IsUpdating = false;
            CommandManager.InvalidateRequerySuggested();
            // As in the Checked handler, the used-seat count is rebuilt from the user flags
            // whatever the call's outcome.
            Server.Database.Licence.UsedPerSeatLicenceCount = Server.Database.Users.Count(us => us.CanUsePerSeatLicence);
         }
      }

      private void Window_Closing(object sender, CancelEventArgs e)
      {
         if (IsUpdating)
         {
            // Closing is cancelled while a server call is pending, so the window stays open until
            // that call's finally block clears IsUpdating.
            MessageBox.Show(this, ZenlaNia.Resources.DbServerManager.DbServerManager_CancelDialogAfterProcess,
               App.Title, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            e.Cancel = true;
         }
      }
      #endregion
   }
}
