/*
 * Base class for entities that are looked up by a string key. Key returns FullName, and each
 * subclass implements ChangeKey to move itself to a new key in its owning collection.
 */
using System;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public abstract class CitaviKeyedEntity : CitaviEntity
	{
		#region Methods

		internal abstract void ChangeKey(string newKey);

		#endregion

		#region Constructors

		protected CitaviKeyedEntity(Project project) : base(project) { }

		protected CitaviKeyedEntity(Project project, Guid id, bool createNewId) : base(project, id, createNewId) { }

		#endregion

		#region Properties

		public string Key { get => FullName; }

		#endregion
	}
}
