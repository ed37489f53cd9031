#region

using System;
using ZenlaNia.Citavi.Shell.StyleEditor;

#endregion

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public class TemplateChangedEventArgs : EventArgs
	{
		#region Variables

		private Citations.ComponentPart _componentPart;
		private TemplateChangedEventType _eventType;
		private Citations.Template _template;
		private Citations.TemplateUseCase _useCase;

		#endregion

		#region Constructors

		/// <summary>
		/// No argument is checked, so any of them may be null; all fields are set only here.
		/// </summary>
		public TemplateChangedEventArgs(TemplateChangedEventType eventType, Citations.TemplateUseCase useCase, Citations.Template template, Citations.ComponentPart componentPart)
		{
			_eventType = eventType;
			_useCase = useCase;
			_template = template;
			_componentPart = componentPart;
		}

		#endregion

		#region Properties

		/// <summary>
		///     Wenn EventType ChangedComponentPart ist dann gibt es hier den NeuenComponentPartZurück.
		/// </summary>
		public Citations.ComponentPart ComponentPart
		{
			get { return _componentPart; }
		}

		/// <summary>
		///     Der Event-Type.
		/// </summary>
		public TemplateChangedEventType EventType
		{
			get { return _eventType; }
		}

		/// <summary>
		///     Dieses Template ist an dem Event beteiligt.
		/// </summary>
		public Citations.Template Template
		{
			get { return _template; }
		}

		/// <summary>
		///     Der UseCase. Kann NULL sein. Kann auch über das Template ermittelt werden.
		/// </summary>
		public Citations.TemplateUseCase UseCase
		{
			get
			{
				if (_useCase != null) return _useCase;
				// Only when no use case was passed is it taken from the template, and it is read
				// again on every access.
				if (_template != null) return _template.TemplateUseCase;
				// Null only when the constructor got neither a use case nor a template.
				return null;
			}
		}

		#endregion
	}
}
