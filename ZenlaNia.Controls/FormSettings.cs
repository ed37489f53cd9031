using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ZenlaNia.Controls
{
	/// <summary>
	/// Remembered places and sizes of the program's forms, kept in a file "FormSettings.xml" in the folder given
	/// to <see cref="LoadAsync"/>. <see cref="Provider"/> is the settings provider of the program it was made with.
	/// </summary>
	public class FormSettings
	{
		public FormSettings(object provider)
		{
			Provider = provider;
		}

		/// <summary>The program's settings provider this instance was created with.</summary>
		public dynamic Provider { get; }

		readonly Dictionary<string, Tuple<Rectangle, bool>> _entries = new Dictionary<string, Tuple<Rectangle, bool>>();
		readonly object _lock = new object();
		string _file;
		bool _dirty;

		public Task LoadAsync(string folder)
		{
			return Task.Run(() =>
			{
				_file = Path.Combine(folder, "FormSettings.xml");
				if (!File.Exists(_file)) return;
				var document = XDocument.Load(_file);
				lock (_lock)
				{
					_entries.Clear();
					foreach (var element in document.Root.Elements("Form"))
					{
						var values = ((string)element.Attribute("Bounds") ?? string.Empty).Split(',').Select(value => int.Parse(value, CultureInfo.InvariantCulture)).ToArray();
						if (values.Length == 4) _entries[(string)element.Attribute("Key")] = Tuple.Create(new Rectangle(values[0], values[1], values[2], values[3]), (bool?)element.Attribute("Maximized") ?? false);
					}
				}
			});
		}

		/// <summary>Writes the settings to the file; only when something changed unless <paramref name="force"/>.</summary>
		public Task SaveAsync(bool force, CancellationToken cancellationToken)
		{
			return Task.Run(() =>
			{
				XDocument document;
				lock (_lock)
				{
					if (_file == null || (!force && !_dirty)) return;
					document = new XDocument(new XElement("FormSettings", _entries.Select(entry => new XElement("Form",
						new XAttribute("Key", entry.Key),
						new XAttribute("Bounds", string.Join(",", new[] { entry.Value.Item1.X, entry.Value.Item1.Y, entry.Value.Item1.Width, entry.Value.Item1.Height }.Select(value => value.ToString(CultureInfo.InvariantCulture)))),
						new XAttribute("Maximized", entry.Value.Item2)))));
					_dirty = false;
				}
				cancellationToken.ThrowIfCancellationRequested();
				Directory.CreateDirectory(Path.GetDirectoryName(_file));
				document.Save(_file);
			}, cancellationToken);
		}

		internal Rectangle? GetBounds(string key)
		{
			lock (_lock) return _entries.TryGetValue(key, out var entry) ? entry.Item1 : (Rectangle?)null;
		}

		internal bool GetMaximized(string key)
		{
			lock (_lock) return _entries.TryGetValue(key, out var entry) && entry.Item2;
		}

		internal void SetBounds(string key, Rectangle bounds, bool maximized)
		{
			lock (_lock)
			{
				_entries[key] = Tuple.Create(bounds, maximized);
				_dirty = true;
			}
		}
	}
}
