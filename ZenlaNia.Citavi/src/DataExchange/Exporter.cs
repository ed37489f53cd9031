/*
 * Runs an export by choosing an export filter for the property's transformer and export kind,
 * giving it the property and delegating to its ExportAsync. RunAsync derives the kind from the
 * property's runtime type, and CreateExportFilter maps kind and transformer to a built-in filter
 * or one supplied by an assembly. PdfMetadataExportReferenceToRIS uses the same path to render one
 * reference as RIS text through a temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using ApplicationInsights = ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.DataExchange.Export.Connector;

namespace ZenlaNia.Citavi.DataExchange
{
  public class Exporter
  {
    #region Fields

    /// <summary>
    /// Used only by the common-export filter; it is null when the parameterless constructor was
    /// used.
    /// </summary>
    IConnectorClient _connectorClient;

    #endregion Fields

    #region Constructors

    public Exporter()
    {
    }

    public Exporter(IConnectorClient connectorClient)
    {
      _connectorClient = connectorClient;
    }

    #endregion Constructors

    #region Private Methods

    /// <summary>
    /// Checked in this order: common export, the EndNote transformer id, the BibTeX flag with TeX
    /// record format, and then a type named "Filter" in the transformer's data exchange assembly.
    /// If several such types exist, the last one wins; on partial load failures only the loadable
    /// types are scanned. ExportFilter is the fallback, and any exception is logged and null
    /// returned.
    /// </summary>
    IExportFilter CreateExportFilter(Transformer transformer, TransformerType exportType)
    {
      try
      {
        IExportFilter exportFilter = null;
        if (exportType == TransformerType.CommonExport)
        {
          exportFilter = new ExportCommonFilter(_connectorClient);
        }
        else if (transformer.Id == EndNoteExport.Id)
        {
          exportFilter = new EndNoteExport();
        }
        else if (transformer.TransformerType.HasFlag(TransformerType.BibTeXExport) && transformer.RecordLayout.Format == ImportRecordFormat.TeX)
        {
          exportFilter = new BibTeXExport();
        }
        else
        {
          var assembly = transformer.GetDataExchangeAssembly(exportType);
          if (assembly != null)
          {
            Type[] types;
            try
            {
              types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
              types = ex.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types)
            {
              if (type.Name == "Filter")
                exportFilter = (IExportFilter)Activator.CreateInstance(type);
            }
          }
        }
        if (exportFilter == null)
          exportFilter = new ExportFilter();

        return exportFilter;
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
      }
      return null;
    }

    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// FileExportDataExchangeProperty maps to FileExport, CommonExportDataExchangeProperty to
    /// CommonExport, and any other property to OnlineExport.
    /// </summary>
    public Task<Boolean> RunAsync(IExportDataExchangeProperty property, Stream stream, CancellationToken token = default, IProgress<PercentageAndTextProgressInfo> progress = null)
    {
      var transformer = property.Transformer;
      TransformerType type = TransformerType.OnlineExport;
      if (property is FileExportDataExchangeProperty)
        type = TransformerType.FileExport;
      else if (property is CommonExportDataExchangeProperty)
        type = TransformerType.CommonExport;

      var exportFilter = this.CreateExportFilter(transformer, type);
      exportFilter.DataExchangeProperty = property;
      return exportFilter.ExportAsync(stream, token, progress);
    }



    internal static async Task<string> PdfMetadataExportReferenceToRIS(Reference reference)
    {
      CitaviEngine engine = reference.Project.Engine;
      // GetTempFileName creates the empty file; the finally block deletes it whether or not the
      // export succeeds.
      var tempFile = Path.GetTempFileName();
      try
      {
        // Looked up by a fixed transformer id; a missing transformer throws.
        var risTransformer = await engine.TransformerManager.GetByIdAsync(new Guid("1bdc9da0-328c-4cdf-96de-b9fe2eaef9da"));
        if (risTransformer == null)
        {
          throw new NullReferenceException("RIS-Transformer not found");
        }

        FileExportDataExchangeProperty exportProperty = new FileExportDataExchangeProperty();
        exportProperty.FileName = tempFile;
        exportProperty.Transformer = risTransformer;
        exportProperty.ExportReferences = new List<Reference>() { reference };
        // File links are left out of the RIS output.
        exportProperty.Omit.Add(ImportFieldType.FileLink);

        Exporter exporter = new Exporter();
        // The stream is closed before the file is read back, so all written data has been flushed.
        using (FileStream fs = File.OpenWrite(tempFile))
        {
          var exporterTask = exporter.RunAsync(exportProperty, fs);
          await exporterTask;
        }
        return File.ReadAllText(tempFile, System.Text.Encoding.UTF8);
      }
      finally
      {
        File.Delete(tempFile);
      }
    }
    #endregion Public Methods
  }
}
