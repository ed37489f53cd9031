/*
 * Two guarded collections support style editing: one holds a use case's templates, the other holds
 * a template's component parts. Each overrides the Collection<T> hooks so that add, insert, remove
 * and clear pass through checks and then mark the owning style dirty. The part list also flags its
 * template's structure as changed. An Initializing flag, set by the loader, turns off the dirty
 * marking and, for templates, the structural guards, so saved data can be rebuilt without tripping
 * them. Both collections refuse to replace an item by index.
 */
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Resources;
using System;
using System.Collections.ObjectModel;

namespace ZenlaNia.Citavi.Citations
{
	#region TemplateCollection

	[Serializable]
	public class TemplateCollection : Collection<Template>
	{

		#region Methods

		/// <summary>
		/// The Add overloads append at Count, so a new template goes after the fallback; on an
		/// empty collection outside initialization Count is 0, and InsertItem rejects that
		/// position.
		/// </summary>
		public ConditionalTemplate Add()
		{ return Insert( Count ); }

		public ConditionalTemplate Add( BuiltInTemplateCondition condition )
		{ return Insert( Count, condition ); }

		public ConditionalTemplate Add( List<TemplateCondition> conditions )
		{ return Insert( Count, conditions ); }

		internal ConditionalTemplate Insert( int index )
		{
			var template = new ConditionalTemplate( TemplateUseCase );
			base.Insert( index, template );
			return template;
		}

		internal ConditionalTemplate Insert( int index, BuiltInTemplateCondition condition )
		{
			var template = new ConditionalTemplate( TemplateUseCase, condition );
			base.Insert( index, template );
			return template;
		}

		/// <summary>
		/// The conditions are copied into the template only after it is already in the collection.
		/// </summary>
		internal ConditionalTemplate Insert( int index, List<TemplateCondition> conditions )
		{
			var template = new ConditionalTemplate( TemplateUseCase );
			base.Insert( index, template );
			template.Conditions.AddRange( conditions );
			return template;
		}

		/// <summary>
		/// Outside initialization, clearing always throws, because it would also drop the fallback
		/// template that must stay at index 0.
		/// </summary>
		protected override void ClearItems()
		{
			if( !_initializing )
				throw new InvalidOperationException( "Cannot clear a template collection; The fallback template must always remain." );

			base.ClearItems();

			if( !Initializing )
				CitationStyle.SetDirty( true );
		}

		/// <summary>
		/// Outside initialization, index 0 is reserved for the fallback, the template must belong
		/// to this same use case, and the same instance cannot be added twice. During loading all
		/// three checks are skipped, which lets the fallback itself be added first.
		/// </summary>
		protected override void InsertItem( int index, Template item )
		{
			if( !_initializing )
			{
				if( index == 0 )
					throw new InvalidOperationException( "Cannot insert a template at index 0. This position is reserved for the fallback template." );

				if( item.TemplateUseCase != TemplateUseCase )
					throw new InvalidOperationException( "Cannot insert a Template of a different TemplateUseCase." );

				if( Contains( item ) )
					throw new InvalidOperationException( "Template item is already a member of this TemplateUseCase's CustomTemplates collection." );

				var conditionalTemplate = item as ConditionalTemplate;
				if( conditionalTemplate != null )
				{
					var localConditions = conditionalTemplate.Conditions;
					foreach( var other in this.OfType<ConditionalTemplate>() )
					{
						var remoteConditions = other.Conditions;
						CollectionUtility.ContentEquals( localConditions, remoteConditions );
					}
				}
			}

			base.InsertItem( index, item );

			if( !Initializing )
				CitationStyle.SetDirty( true );
		}

		/// <summary>
		/// Only the fallback is protected here; any other template can be removed, and during
		/// initialization even the fallback can.
		/// </summary>
		protected override void RemoveItem( int index )
		{
			if( !_initializing && this[ index ] is FallbackTemplate )
				throw new InvalidOperationException( "Cannot remove the fallback template." );

			base.RemoveItem( index );
			if( !Initializing )
				CitationStyle.SetDirty( true );
		}

		/// <summary>
		/// Assigning through the indexer always throws, so templates change only through insert and
		/// remove, where the guards run.
		/// </summary>
		protected override void SetItem( int index, Template item )
		{
			throw new NotSupportedException( "SetItem is not supported by this collection." );
		}

		#endregion //Methods

		#region Properties

		public CitationStyle CitationStyle
		{ get { return TemplateUseCase.CitationStyle; } }

		/// <summary>
		/// TemplateUseCase sets this to true while it reads saved templates and back to false
		/// afterwards.
		/// </summary>
		internal bool Initializing { get { return _initializing; } set { _initializing = value; } }

		public TemplateUseCase TemplateUseCase { get { return _useCase; } }

		#endregion //Properties

		#region Fields

		bool _initializing;
		TemplateUseCase _useCase;

		#endregion //Fields

		#region Constructors

		internal TemplateCollection( TemplateUseCase useCase )
		{ _useCase = useCase; }

		#endregion //Constructors
	}
	#endregion //TemplateCollection

	#region TemplateComponentPartCollection

	[Serializable]
	public class TemplateComponentPartCollection : Collection<ComponentPart>
	{
		#region Methods

		protected override void ClearItems()
		{
			base.ClearItems();

			if( !Initializing )
			{
				Template.SetStructureDirty( true );
				CitationStyle.SetDirty( true );
			}
		}

		/// <summary>
		/// Each inserted part is also registered once in the style's combined list for its scope,
		/// Reference or ParentReference; parts with any other scope are not registered. This
		/// registration runs even while Initializing.
		/// </summary>
		protected override void InsertItem( int index, ComponentPart item )
		{
			//Keep a consolidated collection of all the component parts used
			switch( item.Scope )
			{
				case ComponentPartScope.Reference:
					if( !CitationStyle.ComponentParts.Contains( item ) )
						CitationStyle.ComponentParts.Add( item );
					break;

				case ComponentPartScope.ParentReference:
					if( !CitationStyle.ParentComponentParts.Contains( item ) )
						CitationStyle.ParentComponentParts.Add( item );
					break;
			}

			base.InsertItem( index, item );

			if( !Initializing )
			{
				Template.SetStructureDirty( true ); ;
				CitationStyle.SetDirty( true );
			}
		}

		/// <summary>
		/// The move removes the item and reinserts it, so newIndex is a position in the list after
		/// removal. Example: with parts A,B,C, Move(0,2) removes A to give B,C, then inserts it at
		/// 2 to give B,C,A.
		/// </summary>
		public void Move( int index, int newIndex )
		{
			if( index == newIndex )
				return;

			if( index < 0 || index > Count - 1 )
				throw new ArgumentOutOfRangeException( "index", "Index must be between 0 and this.Count - 1" );

			if( newIndex < 0 || newIndex > Count - 1 )
				throw new ArgumentOutOfRangeException( "newIndex", "New index must be between 0 and this.Count - 1" );

			var item = this[index];
			RemoveAt( index );
			Insert( newIndex, item );

			// RemoveAt and Insert already mark things dirty through the overrides; this repeats it
			// once for the move as a whole.
			if( !Initializing )
			{
				Template.SetStructureDirty( true );
				CitationStyle.SetDirty( true );
			}
		}

		protected override void RemoveItem( int index )
		{
			base.RemoveItem( index );

			if( !Initializing )
			{
				Template.SetStructureDirty( true );
				CitationStyle.SetDirty( true );
			}
		}

		protected override void SetItem( int index, ComponentPart item )
		{
			throw new NotSupportedException( "SetItem is not supported by this collection." );
		}

		#endregion //Methods

		#region Properties

		public CitationStyle CitationStyle
		{ get { return _template.CitationStyle; } }

		[NonSerialized]
		bool _initializing;
		internal bool Initializing
		{
			get { return _initializing; }
			set { if( value == _initializing ) return; _initializing = value; }
		}

		public Template Template
		{ get { return _template; } }

		#endregion //Properties

		#region Fields

		Template _template;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// A parent template is required because the style lookup and the structure dirty flag both
		/// go through it.
		/// </summary>
		internal TemplateComponentPartCollection( Template parent )
		{
			if( parent == null ) throw new ArgumentNullException( "Template must not be null." );
			_template = parent;
		}

		#endregion //Constructors
	}
	#endregion //TemplateComponentPartCollection
}
