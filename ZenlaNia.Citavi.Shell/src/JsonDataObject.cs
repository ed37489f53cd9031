using Newtonsoft.Json;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// An IDataObject that stores entries by format name, and stores non-serializable objects as a
    /// JSON string under one entry.
    /// </summary>
    public class JsonDataObject : IDataObject
    {
        /// <summary>
        /// The full name of the <see cref="Type"/> of the data stored as JSON in the "CitaviEntitiesJson" entry.
        /// </summary>
        private string _typeName;
        /// <summary>
        /// Holds each format's data, plus the JSON text under "CitaviEntitiesJson" when serialized.
        /// </summary>
        private Dictionary<string, object> _dataDictionary = new Dictionary<string, object>();

        public JsonDataObject() { }
        public JsonDataObject(object data)
        {
            SetData(data);
        }

        public bool IsSerializedAsJson { get; private set; }

        #region Methods

        /// <summary>
        /// Retrieves the data associated with the specified data format.
        /// </summary>
        /// <param name="format">The format of the data to retrieve as a <see cref="string"/>.</param>
        public object GetData(string format)
        {
            return GetData(format, true);
        }

        /// <summary>
        /// Retrieves the data associated with the specified data format.
        /// </summary>
        /// <param name="format">The format of the data to retrieve as a <see cref="Type"/>.</param>
        public object GetData(Type format)
        {
            return GetData(format.FullName, true);
        }

        /// <summary>
        /// Retrieves the data associated with the specified data format.
        /// </summary>
        /// <param name="format">The format of the data to retrieve as a <see cref="string"/>.</param>
        /// <param name="autoConvert">
        /// A <see cref="bool"/> indicating whether to return the data associated with 
        /// the format and, if the format is not available, to convert the data to the 
        /// specified format.
        /// </param>
        public virtual object GetData(string format, bool autoConvert)
        {
            if(autoConvert)
            {
                // A request for the serialized type's name is answered with the JSON string, not
                // the object; the reader must deserialize it.
                if(IsSerializedAsJson && format.Equals(_typeName, StringComparison.Ordinal))
                {
                    _dataDictionary.TryGetValue("CitaviEntitiesJson", out var uncastedData);

                    return uncastedData;
                }
            }
            
            // Unknown formats give null, never an exception.
            _dataDictionary.TryGetValue(format, out var data);

            return data;
        }

        /// <summary>
        /// Determines whether data stored in this instance is associated with, 
        /// or can be converted to, the system.Type.FullName passed.
        /// </summary>
        public bool GetDataPresent(Type format)
        {
            return GetDataPresent(format.FullName, true);
        }

        /// <summary>
        /// Determines whether data stored in this instance is associated with the specified format.
        /// </summary>
        public bool GetDataPresent(string format)
        {
            return GetDataPresent(format, true);
        }

        /// <summary>
        /// Determines whether data stored in this instance is associated with, 
        /// or can be converted to, the specified format.
        /// </summary>
        public virtual bool GetDataPresent(string format, bool autoConvert)
        {
            // The serialized type is reported as present even though no entry exists under its own
            // name.
            if(autoConvert && IsSerializedAsJson && format.Equals(_typeName, StringComparison.Ordinal))
                return true;

            return _dataDictionary.ContainsKey(format);
        }

        /// <summary>
        /// Returns a list of all formats that data stored in this instance is associated with 
        /// or can be converted to.
        /// </summary>
        public string[] GetFormats()
        {
            return GetFormats(true);
        }

        /// <summary>
        /// Returns a list of all formats that data stored in this instance is associated with 
        /// or, if the parameter is true, can be converted to.
        /// </summary>
        /// <param name="autoConvert">If true, the formats that the data can be converted to are included.</param>
        public virtual string[] GetFormats(bool autoConvert)
        {
            if(autoConvert && IsSerializedAsJson)
                return _dataDictionary.Keys.Concat(new[] { _typeName }).Distinct().ToArray();

            return _dataDictionary.Keys.ToArray();
        }

        /// <summary>
        /// Stores the data using the specified type as format.
        /// </summary>
        /// <remarks>
        /// If the type is the type of the data and the type is not marked as serializable, the data will be
        /// serialized as JSON and stored in the "CitaviEntitiesJson" entry.
        /// </remarks>
        public void SetData(Type format, object data)
        {
            SetData(format.FullName, true, data);
        }

        /// <summary>
        /// Stores the specified data and its associated format in a data object.
        /// </summary>
        /// <param name="format">A string representing one of the formats defined in <see cref="DataFormats"/>.</param>
        /// <param name="autoConvert">
        /// <see langword="true"/> to have the data converted to the specified format when the data is requested
        /// in a different format; otherwise, <see langword="false"/>.
        /// </param>
        /// <param name="data">The data to store.</param>
        /// <remarks>
        /// If the format equals the <see cref="Type.FullName"/> of the data, and the <paramref name="data"/> is
        /// not serializable, it / they will be serialized and stored in the "CitaviEntitiesJson" entry.
        /// </remarks>
        public virtual void SetData(string format, bool autoConvert, object data)
        {
            if(autoConvert)
            {
                // Throws NullReferenceException on null data when autoConvert is true.
                var dataType = data.GetType();

                // Only when the format is exactly the data's own type name, compared ordinally,
                // and the type lacks [Serializable] directly; an inherited attribute does not
                // count. Other formats store the object unchanged.
                if(format.Equals(dataType.FullName, StringComparison.Ordinal)
                && dataType.GetCustomAttribute<SerializableAttribute>(false) is null)
                {
                    var settings = new JsonSerializerSettings();
                    Serialization.CitaviJsonConfig.Configure(settings, CitaviSerializationContextType.ClipboardData, StreamingContextStates.All, CitaviEntityCloneOption.Empty);

                    // The JSON is made when stored, so later changes to the object are not
                    // reflected.
                    var json = JsonConvert.SerializeObject(data, settings);

                    // Only one object can be serialized per instance; a second such call
                    // overwrites the JSON and the type name.
                    _dataDictionary["CitaviEntitiesJson"] = json;
                    _typeName = dataType.FullName;
                    IsSerializedAsJson = true;

                    return;
                }
            }
            _dataDictionary[format] = data;
        }

        /// <summary>
        /// Stores the data using the data type as format.
        /// </summary>
        /// <remarks>
        /// The data can be retrieved with the <see cref="System.Type.FullName"/> of its type as format.
        /// </remarks>
        public void SetData(object data)
        {
            SetData(data.GetType().FullName, true, data);
        }

        /// <summary>
        /// Stores the specified data and its associated format in a data object.
        /// </summary>
        /// <param name="format">A string representing one of the formats defined in <see cref="DataFormats"/>.</param>
        /// <param name="data">The data to store.</param>
        public void SetData(string format, object data)
        {
            SetData(format, true, data);
        }
        #endregion
    }
}
