using System;
namespace ZenlaNia.Citavi
{
	/// <summary>
	/// Carries progress reports; a subscriber can set Cancel to ask the running process to stop.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		#region Fields

		private bool _cancel;
		private ProgressEventArgsDetails _details;
		private object _sender;
		private ProgressStatus _status;
		/// <summary>
		/// -1 means no progress value was supplied; every constructor without a value passes -1.
		/// </summary>
		private int _value = -1;

		#endregion

		#region Init

		/// <summary>
		/// Details may be null when the report carries no caption or maximum.
		/// </summary>
		internal ProgressEventArgs(object sender, ProgressStatus status, int value, ProgressEventArgsDetails details)
		{
			_sender = sender;
			_status = status;
			_value = value;
			_details = details;
		}

		internal ProgressEventArgs(object sender, ProgressStatus status, ProgressEventArgsDetails details) : this(sender, status, -1, details) { }

		internal ProgressEventArgs(object sender, ProgressStatus status, int value) : this(sender, status, value, null) { }

		internal ProgressEventArgs(object sender, ProgressStatus status) : this(sender, status, -1) { }

		internal ProgressEventArgs(object sender) : this(sender, ProgressStatus.Progress, -1, null)
		{
			_sender = sender;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets whether the current process should be cancelled. You can set this property to stop a presently executing process.
		/// Note to implementors: The default value is false. You should monitor changes to this property while the subscribed process is executing.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
			set { _cancel = value; }
		}

		/// <summary>
		/// Gets the details accompanied with the current progress again. For further information please see the ProgressEventArgsDetails class.
		/// </summary>
		public ProgressEventArgsDetails Details
		{
			get { return _details; }
			set { _details = value; }
		}

		public object Sender
		{
			get { return _sender; }
		}
		/// <summary>
		/// Indicates the Status of the ongoing process. This property hosts an enum which can deliver values like Progress, or Finished and is therewith translatable by the subscribing client into a UI-State.
		/// </summary>
		public ProgressStatus Status
		{
			get { return _status; }
			set { _status = value; }
		}

		/// <summary>
		/// Gets the progress value as an integer.
		/// </summary>
		public int Value
		{
			get { return _value; }
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return String.Format("Cancel: {0}, ProgressStatus: {1}, Value: {2}, Details: {3}", _cancel, _status, _value, _details);
		}

		#endregion
	}

	/// <summary>
	/// Optional extras for a progress report; SetCaption and SetMaximum tell whether Caption and
	/// Maximum carry new values.
	/// </summary>
	public class ProgressEventArgsDetails
	{
		#region Fields

		private bool _allowCancel;
		private string _caption;
		private int _maximum;
		private bool _setCaption;
		private bool _setMaximum;

		#endregion

		#region Init

		internal ProgressEventArgsDetails() { }

		/// <summary>
		/// This overload leaves AllowCancel false, so the process is reported as not cancellable.
		/// </summary>
		internal ProgressEventArgsDetails(string caption, int maximum, bool setCaption, bool setMaximum)
		{
			_caption = caption;
			_maximum = maximum;
			_setCaption = setCaption;
			_setMaximum = setMaximum;
		}

		internal ProgressEventArgsDetails(string caption, int maximum, bool setCaption, bool setMaximum, bool allowCancel)
		{
			_caption = caption;
			_maximum = maximum;
			_setCaption = setCaption;
			_setMaximum = setMaximum;
			_allowCancel = allowCancel;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets if the current process can be cancelled.
		/// </summary>
		public bool AllowCancel
		{
			get { return _allowCancel; }
		}

		/// <summary>
		/// Gets or sets the caption of the current process.
		/// </summary>
		public string Caption
		{
			get { return _caption; }
			set { _caption = value; }
		}

		/// <summary>
		/// Gets the maximum value in which the current process will count until it's done.
		/// </summary>
		public int Maximum
		{
			get { return _maximum; }
		}

		/// <summary>
		/// Gets if the current progress delivers a new Caption.
		/// </summary>
		public bool SetCaption
		{
			get { return _setCaption; }
		}

		/// <summary>
		/// Gets if the current progress delivers a new Maximum.
		/// </summary>
		public bool SetMaximum
		{
			get { return _setMaximum; }
		}

		#endregion

		#region Methods

		public override string ToString()
		{
			return String.Format("AllowCancel: {0}, Caption: {1}, Maximum: {2}, SetCaption: {3}, SetMaximum: {4}", _allowCancel, _caption, _maximum, _setCaption, _setMaximum);
		}

		#endregion
	}
}
