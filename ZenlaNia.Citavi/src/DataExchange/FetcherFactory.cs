/*
 * Picks and configures the IFetcher that reads records for a transformer. The two shorter Create
 * overloads only settle which credentials to use and pass them on to the five-argument Create.
 * That overload derives the query from the file name or the search terms. It chooses the fetcher
 * class by the web service setting, the CrossRef transformer id, a transformer-supplied assembly,
 * the record format and the online database type. Finally it assigns the property, query and
 * transformer to the fetcher. The dataExchangeProperty is changed along the way: file content may
 * be loaded into it, credentials may be copied into it, and its Transformer is set.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Metadata;
using TransformerType = ZenlaNia.Citavi.BackOffice.TransformerType;

namespace ZenlaNia.Citavi.DataExchange
{
	public class FetcherFactory
	{
		internal static bool UseAlwaysBackOfficeForOnlineSearch
		{
			get
			{
				// Gives true only when the application setting holds exactly "True"; a missing
				// key, "true" or any other text gives false. When it is true, Create returns a
				// BackOfficeFetcher for every transformer, file imports included.
				return System.Configuration.ConfigurationManager.AppSettings["UseAlwaysBackOfficeForOnlineSearch"] == bool.TrueString;
			}
		}

		public IFetcher Create(Transformer transformer, DataExchangeProperty dataExchangeProperty)
		{
			return Create(transformer, dataExchangeProperty, null);
		}

		/// <summary>
		/// Credentials are chosen in this order: non-empty credentials already on the online
		/// property, then credentials stored in the engine settings for this transformer, then the
		/// transformer's own OnlineImportSettings. Transformers without online import settings use
		/// the engine credentials, or none.
		/// </summary>
		public IFetcher Create(Transformer transformer, DataExchangeProperty dataExchangeProperty, CitaviEngine engine)
		{
			string username = null;
			string password = null;
			string group = null;
			bool useTransformerAuthentification = false;

			if (engine != null)
			{
				Settings.OnlineRequestCredential credentials = engine.Settings.DataExchange.OnlineRequestCredentials[transformer];
				if (credentials != null)
				{
					credentials.ApplyCredentials(out username, out password, out group);
					useTransformerAuthentification = true;
				}
			}

			if (transformer.OnlineImportSettings != null)
			{
				// When online import settings are present, the property must be an
				// OnlineImportDataExchangeProperty, or this cast throws. One non-empty field among
				// username, password and group is enough to use the property's credentials, and
				// the other two are then passed as they stand.
				var importDataExchangeProperty = (OnlineImportDataExchangeProperty)dataExchangeProperty;
				if (!string.IsNullOrEmpty(importDataExchangeProperty.Username) || !string.IsNullOrEmpty(importDataExchangeProperty.Password) ||
				    !string.IsNullOrEmpty(importDataExchangeProperty.Group))
				{
					return Create(transformer, dataExchangeProperty, importDataExchangeProperty.Username, importDataExchangeProperty.Password, importDataExchangeProperty.Group);
				}
                else if (useTransformerAuthentification)
				{
					return Create(transformer, dataExchangeProperty, username, password, group);
				}
				else
				{
					return Create(transformer, dataExchangeProperty, transformer.OnlineImportSettings.Username, transformer.OnlineImportSettings.Password,
                        transformer.OnlineImportSettings.Group);
				}
			}
			else
			{
				return Create(transformer, dataExchangeProperty, username, password, group);
			}
		}

		public IFetcher Create(Transformer transformer, DataExchangeProperty dataExchangeProperty, string username, string password, string group)
		{
			string query = string.Empty;
			IFetcher fetcher = null;

			// True when any credential is non-empty. It decides whether the credentials are copied
			// into the property for fetchers that come from an assembly.
			bool @override = !string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password) || !string.IsNullOrEmpty(group);;

			// Any property that is not a file import is cast to OnlineImportDataExchangeProperty
			// to build the query, which is trimmed of surrounding whitespace.
			if (dataExchangeProperty is FileImportDataExchangeProperty)
			{
				query = ((FileImportDataExchangeProperty)dataExchangeProperty).FileName;
				// When the record layout's encoding is "3", the file is read into Content here,
				// before any fetcher exists.
				if (transformer.RecordLayout.Encoding == "3")
					((FileImportDataExchangeProperty)dataExchangeProperty).Content = new FileImportSupport().ReadFile(query, -1);
			}
			else
				query = ((OnlineImportDataExchangeProperty)dataExchangeProperty).SearchTerms.ToQueryString(transformer).Trim();

			if (fetcher == null)
			{
				// The transformer's web service setting or the application setting takes
				// precedence over every other choice, even for file imports.
				if (transformer.OnlineImportSettings?.UseCitaviWebservice == true || UseAlwaysBackOfficeForOnlineSearch)
				{
					fetcher = new BackOfficeFetcher(transformer);
					((BackOfficeFetcher)fetcher).SetAuthentification(username, password, group);
				}
				else
				{
					// The CrossRef fetcher returns before the common assignments at the end, so
					// DataExchangeProperty is the only property set on it.
					if (transformer.Id == Transformer.CrossRefTransformerId)
					{
						fetcher = new CrossRefFetcher();
						fetcher.DataExchangeProperty = dataExchangeProperty;
						return fetcher;
					}

					if (transformer.GetDataExchangeAssembly(dataExchangeProperty.TransformerType) != null)
					{
						Assembly assembly = transformer.GetDataExchangeAssembly(dataExchangeProperty.TransformerType);

						System.Type[] availableTypes;
						try
						{
							// When some types fail to load, the ones that did load are still
							// searched, and the null slots of the partial array are dropped.
							availableTypes = assembly.GetTypes();
						}
						catch (ReflectionTypeLoadException ex)
						{
							availableTypes = ex.Types.Where(t => t != null).ToArray();
						}

						foreach (var type in availableTypes)
						{
							// The first type whose simple name is Fetcher or Filter is created
							// through its parameterless constructor. If there is no such type,
							// fetcher stays null and Create returns null.
							if (type.Name == "Fetcher" || type.Name == "Filter")
							{
								fetcher = (IFetcher)Activator.CreateInstance(type);
								break;
							}
						}

						// For online imports with any credential given, the chosen credentials are
						// written into the property. This overwrites its fields, putting nulls in
						// those that were not given.
						if (dataExchangeProperty.TransformerType == TransformerType.OnlineImport & @override)
						{
							OnlineImportDataExchangeProperty prop = (OnlineImportDataExchangeProperty)dataExchangeProperty;
							prop.Group = group;
							prop.Username = username;
							prop.Password = password;
						}
					}
					else
					{
						// Without a data exchange assembly the record format decides, and every
						// case assigns a fetcher.
						switch (transformer.RecordLayout.Format)
						{
							case ImportRecordFormat.Excel:
								fetcher = new ExcelFetcher(transformer);
								break;
							case ImportRecordFormat.SQLite:
								fetcher = new SQLiteFetcher();
								break;
							case ImportRecordFormat.TextTagged:
								fetcher = new TextFetcher(transformer);
								break;
							case ImportRecordFormat.TextTabular:
								fetcher = new TabularTextFilter(transformer);
								break;
							default:
								// In the default case, file imports fall back to TextFetcher, and
								// online imports are matched by database type, tested in this
								// order.
								if (dataExchangeProperty is FileImportDataExchangeProperty)
								{
									fetcher = new TextFetcher(transformer);
								}
								else
								{
									if (SunRiseFetcher.MatchDbType(transformer))
										fetcher = new SunRiseFetcher();
									else
									{
										if (transformer.OnlineImportSettings.DatabaseType == "PICA")
											fetcher = new PICAFetcher();
										else if (transformer.OnlineImportSettings.DatabaseType == "Aleph")
											fetcher = new AlephFetcher();
										else if (transformer.OnlineImportSettings.DatabaseType == "Amazon")
										{
											fetcher = new AmazonFetcher();
											if (!string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password) || !string.IsNullOrEmpty(group))
												((AmazonFetcher)fetcher).SetAuthentification(username, password, group);
										}
										else if (transformer.OnlineImportSettings.DatabaseType == "SRU")
										{
											fetcher = new SRUFetcher();
											if (!string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password) || !string.IsNullOrEmpty(group))
												((SRUFetcher)fetcher).SetAuthentification(username, password, group);
										}
										else if (transformer.OnlineImportSettings.DatabaseType == "WorldCat")
											fetcher = new WorldCatFetcher();
										else if (ZenlaNia.Net.NetworkInformation.CanConnectToHost(ZenlaNia.Net.NetworkInformation.GetHostAddress(transformer.OnlineImportSettings.ServerAddress).ToString(), transformer.OnlineImportSettings.Port))
										{
											try
											{
												fetcher = new Z3950Fetcher(transformer);
												if (!string.IsNullOrEmpty(username) || !string.IsNullOrEmpty(password) || !string.IsNullOrEmpty(group))
													((Z3950Fetcher)fetcher).SetAuthentification(username, password, group);
											}
											catch (DllNotFoundException)
											{
												fetcher = new BackOfficeFetcher(transformer);
											}
										}
										else
											fetcher = new BackOfficeFetcher(transformer);
									}
								}
								break;
						}
					}
				}
			}

			// fetcher can be null here only on the assembly path, when the assembly has no
			// matching type.
			if (fetcher == null)
				return null;

			fetcher.DataExchangeProperty = dataExchangeProperty;
			fetcher.Query = query;

			// Both the property and the fetcher get the transformer, so either can reach it later.
			dataExchangeProperty.Transformer = transformer;
			fetcher.Transformer = transformer;

			return fetcher;
		}
	}
}
