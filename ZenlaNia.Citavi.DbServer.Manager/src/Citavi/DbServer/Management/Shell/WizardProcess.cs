using System.Threading;

namespace ZenlaNia.Citavi.DbServer.Management.Shell
{
    /// <summary>
    /// The final step of the connection wizard: its progress, message, cancellation and outcome.
    /// Result holds the connection string of the connected database once the process succeeded.
    /// </summary>
    public class WizardProcess : EntityBase
    {
        #region Fields

        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private string _error;
        private bool _isComplete;
        private bool _isRunning;
        private bool _isSuccesfull;
        private double _maximum;
        private string _message;
        private string _result;
        private double _value;

        #endregion

        #region Properties

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public string Error
        {
            get => _error;
            set => Set(ref _error, value);
        }

        public bool IsComplete
        {
            get => _isComplete;
            set => Set(ref _isComplete, value);
        }

        public bool IsRunning
        {
            get => _isRunning;
            set => Set(ref _isRunning, value);
        }

        public bool IsSuccesfull
        {
            get => _isSuccesfull;
            set => Set(ref _isSuccesfull, value);
        }

        public double Maximum
        {
            get => _maximum;
            set => Set(ref _maximum, value);
        }

        public string Message
        {
            get => _message;
            set => Set(ref _message, value);
        }

        public string Result
        {
            get => _result;
            set => Set(ref _result, value);
        }

        public double Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        #endregion

        #region Methods

        public void Cancel() => _cancellationTokenSource.Cancel();

        /// <summary>
        /// Starts over with a fresh cancellation, no progress and no message; the outcome (IsSuccesfull,
        /// Result, Error) is kept.
        /// </summary>
        public void Reset()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            OnPropertyChanged(nameof(CancellationToken));
            Value = 0;
            Message = null;
        }

        #endregion
    }
}
