/*
 * Exposes Access, InformationProvider and Status as typed enums, while the matching int properties
 * are the ones data-contract serialization writes under those names. Each enum getter casts its
 * backing int and each setter stores the cast value, so both views always agree. With
 * EmitDefaultValue set to false, a value of 0 is not written, and reading it back leaves the int
 * at 0. Casting an int to an enum does not check it, so an unknown number comes through as an
 * unnamed enum value.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.BackOffice
{
	[DataContract]
	public class TransformerInfo: CitaviResourceInfo
	{
		#region Properties

		/// <summary>
		/// Access has no DataMember, so it is not serialized itself; AccessInt carries its value
		/// under the name Access.
		/// </summary>
		public TransformerAccess Access { get => (TransformerAccess)AccessInt; set => AccessInt = (int)value; }

		/// <summary>
		/// EditorBrowsable Never hides this member from editor completion, but it must stay public
		/// for the serializer to bind it.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DataMember(Name = "Access", EmitDefaultValue = false)]
		public int AccessInt { get; set; }

		/// <summary>
		/// Culture is serialized under its own property name, and a null value is still written
		/// because EmitDefaultValue is not set.
		/// </summary>
		[DataMember]
		public string Culture { get; set; }

		public InformationProviderType InformationProvider { get => (InformationProviderType)InformationProviderInt; set => InformationProviderInt = (int)value; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DataMember(Name = "InformationProvider", EmitDefaultValue = false)]
		public int InformationProviderInt { get; set; }

		public BackOfficeEntityStatus Status { get => (BackOfficeEntityStatus)StatusInt; set => StatusInt = (int)value; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DataMember(Name = "Status", EmitDefaultValue = false)]
		public int StatusInt { get; set; }

		#endregion
	}
}
