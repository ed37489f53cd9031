using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi.DataExchange;

namespace ZenlaNia.Citavi.BackOffice
{
	public partial class ServiceManager
	{
		/// <summary>
		/// The link resolvers the back office knows (controller <see cref="ControllerType.OpenUrl"/>) as
		/// <see cref="OpenUrl"/> settings; empty when the service cannot be reached.
		/// </summary>
		public IEnumerable<OpenUrl> GetOpenUrlList()
		{
			var infos = Get<IEnumerable<OpenUrlInfo>>("get", new OpenUrlInfoQuery()) ?? Enumerable.Empty<OpenUrlInfo>();
			return infos.Select(info => new OpenUrl { Culture = info.Culture, DisplayName = info.Name, Id = new Guid(info.Id), Url = info.Url }).ToList();
		}
	}
}
