/*
 * Yes/no dialog shown when tracing is activated. Confirm closes it with DialogResult true and
 * Cancel with false, for the caller of ShowDialog to act on. The window binds to itself for a
 * question icon.
 */
using System.Windows;
using System.Windows.Controls;
using System.Drawing;

using ZenlaNia.Citavi.DbServer.Management.Shell;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    #region TracingActivatedView
    /// <summary>
    /// Interaktionslogik für TracingActivatedView.xaml
    /// </summary>
    public partial class TracingActivatedView : Window
    {
        #region Instance Variables
        private System.Windows.Media.ImageSource _questionImageSource;
        #endregion

        #region Constructors
        public TracingActivatedView()
        {
            InitializeComponent();
            Title = App.Title;
            DataContext = this;
        }
        #endregion

        #region Properties
        public System.Windows.Media.ImageSource QuestionImageSource
        {
            // Converts the system question icon on first access and caches it in the field.
            get { return _questionImageSource ?? (_questionImageSource = SystemIcons.Question.ToImageSource()); }
        }
        #endregion

        #region Events

        #region Application
        private void Confirm_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        #endregion

        #endregion
    }
    #endregion
}
