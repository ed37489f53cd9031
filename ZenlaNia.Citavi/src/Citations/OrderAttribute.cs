using System;

namespace ZenlaNia.Citavi.Citations
{
	/// <summary>
	/// Gives an enum member its listed position, independent of its declaration order.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class OrderAttribute : Attribute
	{
		public OrderAttribute(int order)
		{
			Order = order;
		}

		public int Order { get; }
	}
}
