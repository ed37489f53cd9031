/*
 * Moves Citavi entity collections between the Windows Forms clipboard and the application, naming
 * each clipboard format after the full name of a composer type. Writes go through SetData or
 * SetComposer, which wrap the payload in a JsonDataObject and hand it to SetDataObject. That
 * object stores data whose type lacks SerializableAttribute as a JSON string, returned when the
 * data's own type name is requested. Reads reverse this: GetData<T> asks for typeof(T).FullName
 * and, when it gets a JSON string, deserializes it with the clipboard settings from
 * CitaviJsonConfig. ContainsEntityCollection and GetEntityCollection map each entity type to the
 * composer formats that can carry it, so both must list the same formats.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZenlaNia.Citavi.Serialization;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
    /// <summary>
    /// Holds no state of its own; every write replaces the content of the process-wide system
    /// clipboard, so a later write discards whatever an earlier one placed there.
    /// </summary>
    public static class CitaviClipboard
    {
        #region Methods

        /// <summary>
        /// Determines whether the <see cref="Clipboard"/> contains a <see cref="CitaviEntity"/> collection.
        /// </summary>
        public static bool ContainsEntityCollection<T>() where T : CitaviEntity
        {
            // Each branch tests a format named after a composer type's full name, the same key
            // GetEntityCollection reads through GetData<T>; an entity type with no branch yields
            // false.
            if(typeof(T) == typeof(Group))
            {
                return Clipboard.ContainsData(typeof(Composition.GroupCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Keyword))
            {
                return Clipboard.ContainsData(typeof(Composition.KeywordCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Library))
            {
                return Clipboard.ContainsData(typeof(Composition.LibraryCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Location))
            {
                return Clipboard.ContainsData(typeof(Composition.LocationCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(KnowledgeItem))
            {
                // Knowledge items may arrive through any of three composers, and one present
                // format is enough.
                return Clipboard.ContainsData(typeof(Composition.KnowledgeItemCollectionComposer).FullName) ||
                       Clipboard.ContainsData(typeof(Composition.CompilationComposer).FullName) ||
                       Clipboard.ContainsData(typeof(Composition.CompilationByKeywordComposer).FullName);
            }
            if(typeof(T) == typeof(Periodical))
            {
                return Clipboard.ContainsData(typeof(Composition.PeriodicalCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Person))
            {
                return Clipboard.ContainsData(typeof(Composition.PersonCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Publisher))
            {
                return Clipboard.ContainsData(typeof(Composition.PublisherCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(Reference))
            {
                // References may come from any of four bibliography composers.
                return Clipboard.ContainsData(typeof(Composition.BibliographyComposer).FullName) ||
                       Clipboard.ContainsData(typeof(Composition.AnnotatedBibliographyComposer).FullName) ||
                       Clipboard.ContainsData(typeof(Composition.GroupedBibliographyComposer).FullName) ||
                       Clipboard.ContainsData(typeof(Composition.GroupedAnnotatedBibliographyComposer).FullName);
            }
            if(typeof(T) == typeof(SeriesTitle))
            {
                return Clipboard.ContainsData(typeof(Composition.SeriesTitleCollectionComposer).FullName);
            }
            if(typeof(T) == typeof(TaskItem))
            {
                return Clipboard.ContainsData(typeof(Composition.TaskItemCollectionComposer).FullName);
            }
            return false;
        }

        /// <summary>
        /// Gets the <see cref="CitaviEntity"/> collection from the <see cref="Clipboard"/>.
        /// </summary>
        public static (IEnumerable<T> EntityCollection, bool IsCut) GetEntityCollection<T>() where T : CitaviEntity
        {
            // Each branch returns the composer's Collection with its IsCut flag; when the format
            // is absent, GetData<T> returns null and the branch gives an empty sequence with IsCut
            // false instead.
            if(typeof(T) == typeof(Group))
            {
                var composer = GetData<Composition.GroupCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Group>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Keyword))
            {
                var composer = GetData<Composition.KeywordCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Keyword>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Library))
            {
                var composer = GetData<Composition.LibraryCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Library>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Location))
            {
                var composer = GetData<Composition.LocationCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Location>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(KnowledgeItem))
            {
                // Composers are tried in a fixed order and the first one found wins, so when
                // several formats are present, the knowledge item collection composer takes
                // precedence over both compilation composers.
                var knowledgeItemCollectionComposer = GetData<Composition.KnowledgeItemCollectionComposer>();

                if(knowledgeItemCollectionComposer is not null)
                    return (knowledgeItemCollectionComposer.Collection as IEnumerable<T>, knowledgeItemCollectionComposer.IsCut);

                var compilationComposer = GetData<Composition.CompilationComposer>();

                if(compilationComposer is not null)
                    return (compilationComposer.Collection as IEnumerable<T>, compilationComposer.IsCut);

                var compilationByKeywordComposer = GetData<Composition.CompilationByKeywordComposer>();

                if(compilationByKeywordComposer is not null)
                    return (compilationByKeywordComposer.Collection as IEnumerable<T>, compilationByKeywordComposer.IsCut);

                return (Enumerable.Empty<KnowledgeItem>() as IEnumerable<T>, false);
            }
            if(typeof(T) == typeof(Periodical))
            {
                var composer = GetData<Composition.PeriodicalCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Periodical>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Person))
            {
                var composer = GetData<Composition.PersonCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Person>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Publisher))
            {
                var composer = GetData<Composition.PublisherCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<Publisher>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(Reference))
            {
                // Example: with only a grouped bibliography on the clipboard, the first two
                // lookups return null and the third supplies Collection and IsCut; the grouped
                // annotated lookup is never reached.
                var bibliographyComposer = GetData<Composition.BibliographyComposer>();

                if(bibliographyComposer is not null)
                    return (bibliographyComposer.Collection as IEnumerable<T>, bibliographyComposer.IsCut);

                var annotatedBibliographyComposer = GetData<Composition.AnnotatedBibliographyComposer>();

                if(annotatedBibliographyComposer is not null)
                    return (annotatedBibliographyComposer.Collection as IEnumerable<T>, annotatedBibliographyComposer.IsCut);

                var groupedBibliographyComposer = GetData<Composition.GroupedBibliographyComposer>();

                if(groupedBibliographyComposer is not null)
                    return (groupedBibliographyComposer.Collection as IEnumerable<T>, groupedBibliographyComposer.IsCut);

                var groupedAnnotatedBibliographyComposer = GetData<Composition.GroupedAnnotatedBibliographyComposer>();

                if(groupedAnnotatedBibliographyComposer is not null)
                    return (groupedAnnotatedBibliographyComposer.Collection as IEnumerable<T>, groupedAnnotatedBibliographyComposer.IsCut);

                return (Enumerable.Empty<Reference>() as IEnumerable<T>, false);
            }
            if(typeof(T) == typeof(SeriesTitle))
            {
                var composer = GetData<Composition.SeriesTitleCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<SeriesTitle>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            if(typeof(T) == typeof(TaskItem))
            {
                var composer = GetData<Composition.TaskItemCollectionComposer>();

                if(composer is null)
                    return (Enumerable.Empty<TaskItem>() as IEnumerable<T>, false);

                return (composer.Collection as IEnumerable<T>, composer.IsCut);
            }
            // A type with no branch yields a null sequence rather than an empty one;
            // ContainsEntityCollection returns false for the same types.
            return (null as IEnumerable<T>, false);
        }

        /// <summary>
        /// Retrieves data from the <see cref="Clipboard"/> in the specified format.
        /// </summary>
        public static object GetData(string format)
        {
            // Format names that parse as a TextDataFormat value are returned as read, so clipboard
            // text is never passed to the JSON deserializer, even if it looks like JSON.
            if(StringUtility.TryParseEnum(format, out TextDataFormat _, true))
            {
                return Clipboard.GetData(format);
            }

            var data = Clipboard.GetData(format);

            // Anything that is not a valid JSON string, including null for an absent format, is
            // returned unchanged.
            if(data is not string str || !str.IsValidJson())
            {
                return data;
            }

            var settings = new JsonSerializerSettings();
            // Unlike GetData<T>, this path uses CitaviEntityCloneOption.Empty and deserializes
            // without a target type; the settings and a new Project are built again on each call.
            Serialization.CitaviJsonConfig.Configure(settings, CitaviSerializationContextType.ClipboardData, StreamingContextStates.All, CitaviEntityCloneOption.Empty, new Project());

            return JsonConvert.DeserializeObject(str, settings);
        }

        public static T GetData<T>() where T : class
        {
            // The key is the full name of T, which matches what SetData(object) and JsonDataObject
            // use when they store an object under its own type.
            var data = Clipboard.GetData(typeof(T).FullName);

            if(data is not string str || !str.IsValidJson())
            {
                // Non-JSON data is cast with as, so an absent format or data of another type gives
                // null rather than an exception; GetEntityCollection relies on that null.
                return data as T;
            }

            var settings = new JsonSerializerSettings();
            // Settings are rebuilt on every call with a fresh Project and
            // CitaviEntityCloneOption.Entities, then used to deserialize directly into T.
            Serialization.CitaviJsonConfig.Configure(settings, CitaviSerializationContextType.ClipboardData, StreamingContextStates.All, CitaviEntityCloneOption.Entities, new Project());

            return JsonConvert.DeserializeObject<T>(str, settings);
        }

        /// <summary>
        /// Places the specified composer on the system <see cref="Clipboard"/>.
        /// </summary>
        public static void SetComposer<T>(T composer) where T : class, Composition.IComposer
        {
            // The wrapper is accepted by SetDataObject(JsonDataObject), so the composer goes
            // through the same retrying clipboard write as SetData.
            var did = new ComposerDataObject<T>(composer);

            SetDataObject(did);
        }

        /// <summary>
        /// Places the specified object on the <see cref="Clipboard"/> using its <see cref="Type.FullName"/>.
        /// </summary>
        public static void SetData(object data)
        {
            // data must not be null, because its runtime type supplies the format; that type name
            // is the key GetData<T> later looks up.
            SetData(data.GetType().FullName, data);
        }

        /// <summary>
        /// Places the specified object on the <see cref="Clipboard"/> using the specified format.
        /// </summary>
        public static void SetData(string format, object data)
        {
            // A fresh JsonDataObject is made on each call, so each SetData replaces the whole
            // clipboard content with this single entry.
            var dataObject = new JsonDataObject();

            dataObject.SetData(format, data);
            SetDataObject(dataObject);
        }

        /// <summary>
        /// Places the specified data onto the system Clipboard
        /// </summary>
        public static void SetDataObject(JsonDataObject data)
        {
            // With copy set to false, the data stays on the clipboard only while this process
            // runs; the write is tried up to 10 times, 50 ms apart, in case another program holds
            // the clipboard open.
            SetDataObject(data, false, 10, 50);
        }

        public static void SetDataObject(JsonDataObject data, bool copy, int retryTimes, int retryDelay)
        {
            // If the clipboard is still unavailable after all retries, Clipboard.SetDataObject
            // throws ExternalException, which is not caught here; the call also requires an STA
            // thread.
            Clipboard.SetDataObject(data, copy, retryTimes, retryDelay);        
        }
        #endregion
    }
}
