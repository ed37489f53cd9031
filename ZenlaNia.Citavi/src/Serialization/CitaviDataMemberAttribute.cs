/*
 * Decides, for each serialization context, whether a member is written. Six boolean switches, all
 * on by default, let one attribute turn a member off for single contexts. ShouldSerialize first
 * checks the switch for the given context. When that switch is on, it defers to the static default
 * check of that context's own attribute class, so a member is written only when both agree.
 */
using System;
using System.Reflection;
using Newtonsoft.Json.Serialization;

namespace ZenlaNia.Citavi.Serialization
{
    public class CitaviDataMemberAttribute : Attribute
    {
        /// <summary>
        /// All switches start true, so a bare attribute takes part in every context until a flag is
        /// set to false in its usage, as in [CitaviDataMember(WordAddIn = false)].
        /// </summary>
        private bool _breeze = true;
        private bool _desktopCloud = true;
        private bool _entities = true;
        private bool _onlineSearch = true;
        private bool _wordAddIn = true;
        private bool _database = true;

        public bool Breeze
        {
            get { return _breeze; }
            set { _breeze = value; }
        }
        public bool DesktopCloud
        {
            get { return _desktopCloud; }
            set { _desktopCloud = value; }
        }
        public bool Entities
        {
            get { return _entities; }
            set { _entities = value; }
        }
        public bool OnlineSearch
        {
            get { return _onlineSearch; }
            set { _onlineSearch = value; }
        }
        public bool WordAddIn
        {
            get { return _wordAddIn; }
            set { _wordAddIn = value; }
        }
        public bool Database
        {
            get { return _database; }
            set { _database = value; }
        }
        public CitaviDataMemberAttribute() { }

        public string Name { get; set; }

        /// <summary>
        /// Example: with Entities = false and contextType Entities, the answer is false and
        /// EntitiesDataMemberAttribute is never called; with Database left on,
        /// DatabaseDataMemberAttribute's check decides. Any context value without a case here
        /// throws NotSupportedException.
        /// </summary>
        public bool ShouldSerialize(MemberInfo member, JsonProperty jsonProperty, object instance, CitaviSerializationContextType contextType)
        {
            switch (contextType)
            {
                case CitaviSerializationContextType.DesktopCloud:
                    if (!DesktopCloud) return false;
                    return DesktopCloudDataMemberAttribute.ShouldSerializeByDefault(member, jsonProperty, instance);
                case CitaviSerializationContextType.Entities:
                    if (!Entities) return false;
                    return EntitiesDataMemberAttribute.ShouldSerializeByDefault(member, jsonProperty, instance);
                case CitaviSerializationContextType.OnlineSearch:
                    if (!OnlineSearch) return false;
                    return OnlineSearchDataMemberAttribute.ShouldSerializeByDefault(member, jsonProperty, instance);
                case CitaviSerializationContextType.WordAddIn:
                    if (!WordAddIn) return false;
                    return WordAddInDataMemberAttribute.ShouldSerializeByDefault(member, jsonProperty, instance);
                case CitaviSerializationContextType.Database:
                    if (!Database) return false;
                    return DatabaseDataMemberAttribute.ShouldSerializeByDefault(member, jsonProperty, instance);
                default:
                    throw new NotSupportedException();
            }
        }
    }
}
