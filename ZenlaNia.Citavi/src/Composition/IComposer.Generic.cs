/*
 * A typed composer whose Collection hides the untyped one with IEnumerable<T>.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Composition
{
	public interface IComposer<T> : IComposer
	{
		new IEnumerable<T> Collection { get; set; }
	}
}
