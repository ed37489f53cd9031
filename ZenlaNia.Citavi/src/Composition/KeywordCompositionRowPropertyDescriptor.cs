using System;
using System.Linq;

using ZenlaNia.Collections;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// De-serialization helper to make KeywordCompositionRowPropertyDescriptor work.
	/// 
	/// Since there is no point in serializing KeywordCompositionRowPropertyDescriptor (as there is anyway only a static instance of it and
	/// the code should therefore use it from the assembly directly, this class is used to make
	/// binary serialization work even though it deliberately does not work otherwise.
	/// For Json-serialization, this is meaningless and is ignored.
	/// </summary>
	[Serializable]
	internal class KeywordCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		#region Fields (1) 

		KeywordCompositionRowPropertyId _propertyId;

		#endregion Fields 

		#region Methods (1) 

		// Public Methods (1) 

		public object GetRealObject(StreamingContext context)
		{
			// Maps the stored id back to the static keyword descriptor. Any other id resolves to
			// null.
			switch (_propertyId)
			{
				case KeywordCompositionRowPropertyId.Visible:
					return KeywordCompositionRowPropertyDescriptor.Visible;
			}
			return null;
		}  

		#endregion Methods 
	}

	/// <summary>
	/// De-serialization helper to make LibraryCompositionRowPropertyDescriptor work.
	/// 
	/// Since there is no point in serializing LibraryCompositionRowPropertyDescriptor (as there is anyway only a static instance of it and
	/// the code should therefore use it from the assembly directly, this class is used to make
	/// binary serialization work even though it deliberately does not work otherwise.
	/// For Json-serialization, this is meaningless and is ignored.
	/// </summary>
	[Serializable]
	internal class LibraryCompositionRowPropertyDescriptorSerializationHelper : IObjectReference
	{
		#region Fields (1) 

		LibraryCompositionRowPropertyId _propertyId;

		#endregion Fields 

		#region Methods (1) 

		// Public Methods (1) 

		public object GetRealObject(StreamingContext context)
		{
			// Maps the stored id back to the static descriptor. Any other id resolves to null.
			switch (_propertyId)
			{
				case LibraryCompositionRowPropertyId.Visible:
					return LibraryCompositionRowPropertyDescriptor.Visible;
			}
			return null;
		}  

		#endregion Methods 
	}
}
