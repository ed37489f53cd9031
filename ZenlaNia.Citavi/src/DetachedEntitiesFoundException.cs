/*
 * Invalid-operation exception whose fixed message refuses to copy a project that has detached
 * entities.
 */
using System;

namespace ZenlaNia.Citavi
{
	public class DetachedEntitiesFoundException : InvalidOperationException
	{
		public override string Message => "Project can't be copied when there are detached entities!";
	}
}
