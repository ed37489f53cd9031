using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange.Export.Connector;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Persistence;
using ZenlaNia.Citavi.Persistence.Save;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Uploads the exported references' project and its user links through a connector client over
	/// gRPC.
	/// </summary>
	public class ExportCommonFilter : ExportFilterBase
	{
		private IEnumerable<Reference> _references;

		IConnectorClient _connectorClient;

		public ExportCommonFilter()
		{

		}

		public ExportCommonFilter(IConnectorClient connectorClient)
		{
			_connectorClient = connectorClient;
		}
		public override async Task<bool> ExportAsync(System.IO.Stream stream, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
		{
			this._references = DataExchangeProperty.ExportReferences;
			// All exported references are taken to belong to the project of the first one.
			Project project = _references.FirstOrDefault()?.Project;
			try
			{
				//This if statement is only here for safety reasons... right now in Connector, or before using connector the user has to select a Project to be exported / selected shelf Items.
				if (_references.Any())
				{
					GrpcSaver grpcSaver = new GrpcSaver(_connectorClient, project.PersistenceManager.Schema);
					// The public schema must exist before any inserts are sent.
					await grpcSaver.CreatePublicSchema();

					List<Task> tasks = new List<Task>();

					project.ModifiedOn = DateTime.UtcNow;

					//This step needs to be done - the project entity needs to be inserted, so people can send mails.
					tasks.Add(grpcSaver.InsertOrUpdateAsync(new List<Project> { project }, string.Empty));

					// Fails if DataExchangeProperty is not a CommonExportDataExchangeProperty;
					// that error is caught below.
					tasks.Add(grpcSaver.InsertOrUpdateAsync((DataExchangeProperty as CommonExportDataExchangeProperty).UserProjects.ToList(), project.Key));
					await Task.WhenAll(tasks);
				}
			}
			catch (Exception exc)
			{
				// Any failure is logged and reported as false instead of being thrown; an empty
				// export still returns true.
				Telemetry.TrackException(exc);
				return false;
			}

			return true;
		}
	}

}
