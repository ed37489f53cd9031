// Stands in for the namespace PostSharp.Patterns.Model of the PostSharp Patterns library. The program
// imports it but applies none of its aspects, so it holds one marker attribute of the library; nothing
// weaves aspects here.
using System;

namespace PostSharp.Patterns.Model
{
	/// <summary>Marks a property whose changes are not to be announced automatically.</summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Class)]
	public sealed class IgnoreAutoChangeNotificationAttribute : Attribute { }
}
