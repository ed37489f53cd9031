/*
 * Maps each PersonPropertyId onto a Person: it reads, writes and change-checks values through
 * switches, exposes one static descriptor instance per id, and looks descriptors up by enum member
 * name. Ids below 100 that have no Person-specific case are cast to CitaviEntityPropertyId and
 * handed to the shared descriptor from CitaviPropertyDescriptorServices, so common entity
 * properties are handled there rather than here. The writable ids appear in SetValue, WillUpdate
 * and CanSetValue, and the three lists must stay identical, because a writable id missing from a
 * switch throws NotImplementedException in it. The non-generic ICitaviPropertyDescriptor members
 * convert object arguments to Person and forward to the typed members, and serialization writes
 * only the component type name and the id.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Comparers;
using ZenlaNia.Resources;
#nullable enable

namespace ZenlaNia.Citavi.Metadata
{
    partial class PersonPropertyDescriptor
    {
        #region Properties

        /// <inheritdoc />
        public override object? GetValue(Person item)
        {
            // Person-specific ids are read straight from the matching Person property, and
            // value-type results such as the flags and Sex are boxed into the object return.
            switch (this.PropertyId)
            {
                case PersonPropertyId.Abbreviation: return item.Abbreviation;
                case PersonPropertyId.FirstName: return item.FirstName;
                case PersonPropertyId.IsOrganization: return item.IsOrganization;
                case PersonPropertyId.Key: return item.Key;
                case PersonPropertyId.LastName: return item.LastName;
                case PersonPropertyId.LastNameForSorting: return item.LastNameForSorting;
                case PersonPropertyId.MiddleName: return item.MiddleName;
                case PersonPropertyId.Notes: return item.Notes;
                case PersonPropertyId.Prefix: return item.Prefix;
                case PersonPropertyId.Sex: return item.Sex;
                case PersonPropertyId.Suffix: return item.Suffix;
                case PersonPropertyId.Protected: return item.Protected;
                case PersonPropertyId.References: return item.References;
                case PersonPropertyId.SeriesTitles: return item.SeriesTitles;
                case PersonPropertyId.Title: return item.Title;
                default:
                    {
                        // Ids below 100 count as common entity ids: the cast to
                        // CitaviEntityPropertyId selects the shared descriptor, which reads the
                        // value from the same item.
                        if ((int)this.PropertyId < 100)
                        {
                            return CitaviPropertyDescriptorServices.GetPropertyDescriptor((CitaviEntityPropertyId)this.PropertyId).GetValue(item);
                        }
                        break;
                    }
            }
            // Reached only for ids of 100 or more that have no case above, so for such an id the
            // caller gets the same null as for a property whose value is null.
            return null;
        }

        /// <inheritdoc />
        public override void SetValue(Person item, object? value)
        {
            // Only the eleven ids that CanSetValue reports as writable have a case; every other
            // id, read-only or common, throws NotImplementedException, so callers check
            // CanSetValue before writing.
            switch (this.PropertyId)
            {
                // String properties store value.ToString(), so a non-string value such as the
                // number 5 is stored as "5", and a null value sets the property to null.
                case PersonPropertyId.Abbreviation: item.Abbreviation = value?.ToString(); return;
                case PersonPropertyId.FirstName: item.FirstName = value?.ToString(); return;
                case PersonPropertyId.LastName: item.LastName = value?.ToString(); return;
                case PersonPropertyId.LastNameForSorting: item.LastNameForSorting = value?.ToString(); return;
                case PersonPropertyId.MiddleName: item.MiddleName = value?.ToString(); return;
                case PersonPropertyId.Notes: item.Notes = value?.ToString(); return;
                case PersonPropertyId.Prefix: item.Prefix = value?.ToString(); return;
                // A null value stores false; any other value is unboxed with (bool), so a non-bool
                // such as the string "true" throws InvalidCastException.
                case PersonPropertyId.Protected: item.Protected = value != null && (bool)value; return;
                // The conversion is left to EnumUtility.SetEnumValue, which gets a lambda that
                // writes item.Sex and default(Sex) as the fallback value.
                case PersonPropertyId.Sex: EnumUtility.SetEnumValue<Sex>(value, (v) => item.Sex = v, default(Sex)); return;
                case PersonPropertyId.Suffix: item.Suffix = value?.ToString(); return;
                case PersonPropertyId.Title: item.Title = value?.ToString(); return;
                default: throw new System.NotImplementedException($"{nameof(PropertyId)}.{this.PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }
        #endregion


        #region Static

        /// <summary>Gets a collection of all <see cref="PersonPropertyDescriptor"/>.
        /// </summary>
        public static IEnumerable<PersonPropertyDescriptor> GetPropertyDescriptors()
        {
            // Lazily yields the 24 static descriptor instances in this fixed order, which is the
            // order every caller listing all descriptors sees, with CreatedBy and CreatedOn first;
            // a new static descriptor must be added here and in TryGetPropertyDescriptor.
            yield return CreatedBy;
            yield return CreatedOn;
            yield return Abbreviation;
            yield return EntityLinks;
            yield return FirstName;
            yield return FullName;
            yield return Id;
            yield return IsBound;
            yield return IsOrganization;
            yield return Key;
            yield return LastName;
            yield return LastNameForSorting;
            yield return MiddleName;
            yield return ModifiedBy;
            yield return ModifiedOn;
            yield return Notes;
            yield return Prefix;
            yield return Project;
            yield return Protected;
            yield return References;
            yield return SeriesTitles;
            yield return Sex;
            yield return Suffix;
            yield return Title;
        }

        /// <summary>
        /// Tries to lookup the corresponding <see cref="PersonPropertyDescriptor"/> for <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">The name of the property (<see cref="PersonPropertyId"/>).</param>
        /// <returns>A <see cref="PersonPropertyDescriptor"/> if found; otherwise null.</returns>
        public static PersonPropertyDescriptor? TryGetPropertyDescriptor(string propertyName)
        {
            // Matches the exact, case-sensitive enum member name produced by nameof: "LastName"
            // returns the LastName instance, while "lastname", an unknown name or a null string
            // reaches the default case and returns null.
            switch (propertyName)
            {
                case nameof(PersonPropertyId.Abbreviation): return Abbreviation;
                case nameof(PersonPropertyId.CreatedBy): return CreatedBy;
                case nameof(PersonPropertyId.CreatedOn): return CreatedOn;
                case nameof(PersonPropertyId.EntityLinks): return EntityLinks;
                case nameof(PersonPropertyId.FirstName): return FirstName;
                case nameof(PersonPropertyId.FullName): return FullName;
                case nameof(PersonPropertyId.Id): return Id;
                case nameof(PersonPropertyId.IsBound): return IsBound;
                case nameof(PersonPropertyId.IsOrganization): return IsOrganization;
                case nameof(PersonPropertyId.Key): return Key;
                case nameof(PersonPropertyId.LastName): return LastName;
                case nameof(PersonPropertyId.LastNameForSorting): return LastNameForSorting;
                case nameof(PersonPropertyId.MiddleName): return MiddleName;
                case nameof(PersonPropertyId.ModifiedBy): return ModifiedBy;
                case nameof(PersonPropertyId.ModifiedOn): return ModifiedOn;
                case nameof(PersonPropertyId.Notes): return Notes;
                case nameof(PersonPropertyId.Prefix): return Prefix;
                case nameof(PersonPropertyId.Project): return Project;
                case nameof(PersonPropertyId.Protected): return Protected;
                case nameof(PersonPropertyId.References): return References;
                case nameof(PersonPropertyId.SeriesTitles): return SeriesTitles;
                case nameof(PersonPropertyId.Sex): return Sex;
                case nameof(PersonPropertyId.Suffix): return Suffix;
                case nameof(PersonPropertyId.Title): return Title;
                default:
                    return null;
            }
        }
        #endregion
        /// <summary>
        /// Tells whether SetValue with the same value would change the item, for the same eleven
        /// writable ids that SetValue accepts; any other id throws NotImplementedException.
        /// </summary>
        internal bool WillUpdate(Person item, object? value)
        {
            switch (PropertyId)
            {
                // The new value is converted with ToString exactly as SetValue converts it, then
                // compared with the current value by
                // NullEqualsEmptyOrdinalStringEqualityComparer.Default; the result is true only
                // when that comparer reports them unequal.
                case PersonPropertyId.Abbreviation: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Abbreviation);
                case PersonPropertyId.FirstName: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.FirstName);
                case PersonPropertyId.LastName: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.LastName);
                case PersonPropertyId.LastNameForSorting: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.LastNameForSorting);
                case PersonPropertyId.MiddleName: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.MiddleName);
                case PersonPropertyId.Notes: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Notes);
                case PersonPropertyId.Prefix: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Prefix);
                // Non-string properties use helpers that get a lambda returning the current value
                // and the same fallback SetValue uses for null: false for Protected, default(Sex)
                // for Sex.
                case PersonPropertyId.Protected: return TableFieldDescriptor.WillUpdateBool(value, () => item.Protected, false);
                case PersonPropertyId.Sex: return EnumUtility.WillUpdate<Sex>(value, () => item.Sex, default(Sex));
                case PersonPropertyId.Suffix: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Suffix);
                case PersonPropertyId.Title: return !NullEqualsEmptyOrdinalStringEqualityComparer.Default.Equals(value?.ToString(), item.Title);
                default: throw new System.NotImplementedException($"{nameof(PropertyId)}.{this.PropertyId} is not implemented in {GetType().Name}.{nameof(SetValue)}.");
            }
        }
        #region ICitaviPropertyDescriptor

        /// <inheritdoc />
        int ICitaviPropertyDescriptor.Compare(object? x, object? y) => this.Compare(x as Person, y as Person);
        /// <inheritdoc />
        string ICitaviPropertyDescriptor.GetNameLocalized(object? item, bool shortVersion)
        {
            // A null item selects the overload that takes no item; any other item is converted
            // with as and passed, along with shortVersion, to the overload that takes one.
            var itemResolved = item as Person;

            if (item is null)
            {
                return this.GetNameLocalized(shortVersion);
            }
            return this.GetNameLocalized(itemResolved, shortVersion);
        }
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        object? ICitaviPropertyDescriptor.GetValue(object? item)
        {
            // A null item returns null without calling the typed GetValue; otherwise the converted
            // item is forwarded.
            var itemResolved = item as Person;

            if (item is null)
            {
                return null;
            }
            return this.GetValue(itemResolved);
        }
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        async Task<string> ICitaviPropertyDescriptor.GetValueAsStringAsync(object? item)
        {
            // Anything that is not a Person, including null, yields an empty string instead of an
            // exception.
            var itemResolved = item as Person;

            if (itemResolved is null)
            {
                return string.Empty;
            }

            //  Some entities have truly associated entities that needs to be fetched first.
            //  I.E.: Core.CreatedBy
            if (this.PropertyId == PersonPropertyId.CreatedBy)
            {
                return (await itemResolved.GetCreatedAsync()).FullName;
            }
            // ModifiedBy follows the CreatedBy pattern through GetModifiedAsync, and both return
            // the FullName of the awaited entity in place of the stored value.
            if(this.PropertyId == PersonPropertyId.ModifiedBy)
            {
                return (await itemResolved.GetModifiedAsync()).FullName;
            }

            // Every remaining id is formatted synchronously by GetValueAsString on the converted
            // Person.
            return this.GetValueAsString(itemResolved);
        }
        /// <inheritdoc />
        void ICitaviPropertyDescriptor.SetValue(object item, object? value) => this.SetValue((Person)item, value);
        #endregion // ICitaviPropertyDescriptor

        #region ICitaviPropertyDescriptorInternal

        /// <summary>
        /// <inheritdoc />
        /// </summary>
        bool ICitaviPropertyDescriptorInternal.SetModifiedOnReset => this.CanSetValue;
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        ITableFieldDescriptor? ICitaviPropertyDescriptorInternal.CorrespondingTableFieldDescriptor => this.CorrespondingTableFieldDescriptor;
        #endregion // ICitaviPropertyDescriptorInternal


        /// <inheritdoc />
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SetType redirects deserialization to PersonPropertyDescriptorSerializationHelper, so
            // the stream holds only the component type name and the id, with no other descriptor
            // state.
            info.SetType(typeof(PersonPropertyDescriptorSerializationHelper));
            info.AddValue("_componentType", this.ComponentType.Name);
            info.AddValue("_propertyId", this.PropertyId);
        }

        #region Property Descriptors
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Abbreviation" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Abbreviation = new PersonPropertyDescriptor(PersonPropertyId.Abbreviation);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.CreatedBy" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor CreatedBy = new PersonPropertyDescriptor(PersonPropertyId.CreatedBy);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.CreatedOn" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor CreatedOn = new PersonPropertyDescriptor(PersonPropertyId.CreatedOn);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.EntityLinks" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor EntityLinks = new PersonPropertyDescriptor(PersonPropertyId.EntityLinks);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.FirstName" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor FirstName = new PersonPropertyDescriptor(PersonPropertyId.FirstName);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.FullName" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor FullName = new PersonPropertyDescriptor(PersonPropertyId.FullName);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Id" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Id = new PersonPropertyDescriptor(PersonPropertyId.Id);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.IsBound" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor IsBound = new PersonPropertyDescriptor(PersonPropertyId.IsBound);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.IsOrganization" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor IsOrganization = new PersonPropertyDescriptor(PersonPropertyId.IsOrganization);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Key" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Key = new PersonPropertyDescriptor(PersonPropertyId.Key);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.LastName" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor LastName = new PersonPropertyDescriptor(PersonPropertyId.LastName);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.LastNameForSorting" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor LastNameForSorting = new PersonPropertyDescriptor(PersonPropertyId.LastNameForSorting);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.MiddleName" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor MiddleName = new PersonPropertyDescriptor(PersonPropertyId.MiddleName);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.ModifiedBy" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor ModifiedBy = new PersonPropertyDescriptor(PersonPropertyId.ModifiedBy);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.ModifiedOn" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor ModifiedOn = new PersonPropertyDescriptor(PersonPropertyId.ModifiedOn);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Notes" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Notes = new PersonPropertyDescriptor(PersonPropertyId.Notes);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Prefix" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Prefix = new PersonPropertyDescriptor(PersonPropertyId.Prefix);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Project" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Project = new PersonPropertyDescriptor(PersonPropertyId.Project);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Protected" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Protected = new PersonPropertyDescriptor(PersonPropertyId.Protected);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.References" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor References = new PersonPropertyDescriptor(PersonPropertyId.References);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.SeriesTitles" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor SeriesTitles = new PersonPropertyDescriptor(PersonPropertyId.SeriesTitles);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Sex" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Sex = new PersonPropertyDescriptor(PersonPropertyId.Sex);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Suffix" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Suffix = new PersonPropertyDescriptor(PersonPropertyId.Suffix);
        /// <summary>
        /// <see cref="PersonPropertyDescriptor" /> of <see cref="Person.Title" />.
        /// </summary>
        public static readonly PersonPropertyDescriptor Title = new PersonPropertyDescriptor(PersonPropertyId.Title);
        #endregion Property Descriptors
    }
}
