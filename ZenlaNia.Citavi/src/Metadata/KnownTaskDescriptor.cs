/*
 * Defines a fixed set of known task kinds as shared descriptors, one per KnownTaskName, each
 * giving the enum value and its name as a string id.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Metadata
{
	internal class KnownTaskDescriptor
	{
		#region Static Properties

		public static readonly KnownTaskDescriptor Borrow = new KnownTaskDescriptor(KnownTaskName.Borrow);
		public static readonly KnownTaskDescriptor BuyOrOrder = new KnownTaskDescriptor(KnownTaskName.BuyOrOrder);
		public static readonly KnownTaskDescriptor Discuss = new KnownTaskDescriptor(KnownTaskName.Discuss);
		public static readonly KnownTaskDescriptor ExamineAndAssess = new KnownTaskDescriptor(KnownTaskName.ExamineAndAssess);
		public static readonly KnownTaskDescriptor ExcerptQuotations = new KnownTaskDescriptor(KnownTaskName.ExcerptQuotations);
		public static readonly KnownTaskDescriptor GoThroughBibliography = new KnownTaskDescriptor(KnownTaskName.GoThroughBibliography);
		public static readonly KnownTaskDescriptor Photocopy = new KnownTaskDescriptor(KnownTaskName.Photocopy);
		public static readonly KnownTaskDescriptor Read = new KnownTaskDescriptor(KnownTaskName.Read);
		public static readonly KnownTaskDescriptor Return = new KnownTaskDescriptor(KnownTaskName.Return);
		public static readonly KnownTaskDescriptor VerifyBibliographicInformation = new KnownTaskDescriptor(KnownTaskName.VerifyBibliographicInformation);

		#endregion

		#region Constructors

		/// <summary>
		/// The constructor is private, so the ten static fields are the only instances, and
		/// comparing descriptors by reference is enough.
		/// </summary>
		private KnownTaskDescriptor(KnownTaskName name)
		{
			Name = name;
		}

		#endregion

		#region Properties

		public KnownTaskName Name { get; private set; }

		/// <summary>
		/// The enum member name, e.g. KnownTaskName.Read gives "Read".
		/// </summary>
		public string NameId => Name.ToString();

		#endregion

		#region Methods

		/// <summary>
		/// Yields all ten descriptors in declaration order; each enumeration returns the same
		/// shared instances.
		/// </summary>
		public static IEnumerable<KnownTaskDescriptor> GetDescriptors()
		{
			yield return Borrow;
			yield return BuyOrOrder;
			yield return Discuss;
			yield return ExamineAndAssess;
			yield return ExcerptQuotations;
			yield return GoThroughBibliography;
			yield return Photocopy;
			yield return Read;
			yield return Return;
			yield return VerifyBibliographicInformation;
		}

		#endregion
	}
}
