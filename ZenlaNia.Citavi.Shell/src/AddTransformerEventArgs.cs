/*
 * Event data carrying one transformer Guid, set by the constructor and settable afterward.
 */
using System;

namespace ZenlaNia.Citavi.Shell;

public class AddTransformerEventArgs : EventArgs
{
	public Guid TransformerId { get; set; }
	public AddTransformerEventArgs(Guid transformerid)
	{
		TransformerId = transformerid;
	}
}
