/*
 * Base classes for Citavi add-ons. The non-generic CitaviAddOn holds the add-on's identity: Id,
 * Name and Version are taken from the add-on's own assembly attributes unless they are set
 * explicitly. It also declares protected internal hooks that the host calls with a plain Form.
 * CitaviAddOn<T> seals those hooks. It forwards a call to its typed public overloads only when the
 * form is a T and the add-on has not expired. It also derives HostingForm from the name of T. The
 * base derives from MarshalByRefObject, so instances can be used by reference across application
 * domain boundaries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
namespace ZenlaNia.Citavi.Shell
{
    [PublicAPI]
    public abstract class CitaviAddOn : MarshalByRefObject
    {
        #region Internal Events

        /// <summary>
        /// Empty defaults, so a subclass overrides only the hooks it needs. CitaviAddOn&lt;T&gt;
        /// seals all of them and replaces them with typed versions.
        /// </summary>
        protected internal virtual void OnApplicationIdle([NotNull] Form hostingForm) { }

        protected internal virtual void OnBeforePerformingCommand([NotNull] BeforePerformingCommandEventArgs e) { }

        protected internal virtual void OnChangingColorScheme([NotNull] Form form, [NotNull] ColorScheme colorScheme) { }

        protected internal virtual void OnHostingFormLoaded([NotNull] Form hostingForm) { }

        protected internal virtual void OnLocalizing([NotNull] Form hostingForm) { }

        #endregion

        /// <summary>
        /// AddOnLoader creates add-ons through Activator.CreateInstance, which needs a public
        /// parameterless constructor on the concrete class.
        /// </summary>
        public CitaviAddOn() { }

        #region AddOnEngine
        public CitaviAddOnType AddOnType { get; set; }
        public Dictionary<string, string> Settings;
        public abstract AddOnHostingForm HostingForm { get; }
        #endregion

        #region Fields
        Guid _id;
        string _name;
        Version _version;
        #endregion





        #region public Properties

        /// <summary>
        /// Lazily resolved. If no Id has been set, the GuidAttribute of the assembly that declares
        /// the concrete add-on type is used. Without that attribute a random Guid is generated and
        /// cached on this instance only, so each instance, and each process run, gets a different
        /// Id. Assigning Guid.Empty makes the next read resolve it again.
        /// </summary>
        public Guid Id
        {
            get
            {
                if (_id == Guid.Empty)
                {
                    // Get the application's GUID
                    Assembly assembly = GetType().Assembly;
                    if (!Attribute.IsDefined(assembly, typeof(GuidAttribute)))
                        _id = Guid.NewGuid();
                    else
                    {
                        // new Guid throws FormatException if the attribute's value is not a valid
                        // GUID string.
                        GuidAttribute attributes = (GuidAttribute)(assembly.GetCustomAttributes(typeof(GuidAttribute), true)[0]);
                        _id = new Guid(attributes.Value);
                    }
                }
                return _id;
            }
            set { _id = value; }
        }

        public string Name
        {
            get
            {
                // The fallback to the assembly's simple name is not stored, so it is computed
                // again on every read until a non-empty name is assigned.
                if (string.IsNullOrEmpty(_name))
                    return GetType().Assembly.GetName().Name;

                return _name.Clean();
            }
            set { _name = value; }
        }

        /// <summary>
        /// Gets the application's version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            // Only a value that was assigned or successfully parsed is cached. When no file
            // version attribute exists, null is returned and the attribute lookup repeats on the
            // next read.
            get
            {
                if (_version != null)
                    return _version;

                // Get the application's version
                Assembly assembly = GetType().Assembly;
                if (!Attribute.IsDefined(assembly, typeof(AssemblyFileVersionAttribute)))
                    // if AssemblyFileVersion hasn't been set, set the version to null
                    return null;
                // Get the AssemblyFileVersion attribute value
                AssemblyFileVersionAttribute attribute = (AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyFileVersionAttribute));
                if (attribute == null) return null;
                _version = new Version(attribute.Version);
                return _version;
            }

            set { _version = value; }
        }

        #endregion
    }

    /// <summary>
    /// This is the base class you must inherit from to create a Citavi addon. To create a custom project addon, you must override the <see cref="HostingForm"/> property and inherit from <see cref="CitaviAddOn{T}" /> instead.
    /// </summary>
    /// <seealso cref="ZenlaNia.Citavi.Shell.CitaviAddOn" />
    [PublicAPI]
    public abstract class CitaviAddOn<T> : CitaviAddOn where T : ProjectShellForm
    {
        #region Fields

        /// <summary>
        /// Null means the add-on never expires. It can only be set through the protected
        /// constructor.
        /// </summary>
        private readonly DateTime? _expirationDate;
        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="CitaviAddOn"/> is expired. Expiration must be specified in the constructor.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is expired; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpired
        {
            // Compared against local time on every read, so an add-on stops receiving hooks as
            // soon as that moment passes, even while running.
            get { return _expirationDate.HasValue ? _expirationDate < DateTime.Now : false; }
        }

        /// <summary>
        /// Case-insensitive match of T's class name against the AddOnHostingForm member names. A T
        /// whose name matches no member yields None.
        /// </summary>
        public sealed override AddOnHostingForm HostingForm { get => Enum.TryParse<AddOnHostingForm>(typeof(T).Name, true, out AddOnHostingForm result) ? result : AddOnHostingForm.None; }

        #endregion

        #region Internal Events

        /// <summary>
        /// The idle hook is the only one that first checks for application shutdown. After that it
        /// applies the same form-type and expiry filter as the other hooks.
        /// </summary>
        protected internal sealed override void OnApplicationIdle([NotNull] Form form)
        {
            if (AppLifetime.IsShuttingDown)
                return;

            // The pattern variable is typed T, so overload resolution picks the public typed
            // overload rather than recursing into this sealed one. Forms of any other type are
            // silently ignored.
            if (form is T hostingForm && !IsExpired)
                OnApplicationIdle(hostingForm);
        }

        protected internal sealed override void OnBeforePerformingCommand([NotNull] BeforePerformingCommandEventArgs args)
        {
            // This hook takes the form from the event arguments rather than from a separate
            // parameter.
            if (args.Form is T hostingForm && !IsExpired)
                OnBeforePerformingCommand(hostingForm, args);
        }

        protected internal sealed override void OnChangingColorScheme([NotNull] Form form, [NotNull] ColorScheme colorScheme)
        {
            if (form is T hostingForm && !IsExpired)
                OnChangingColorScheme(hostingForm, colorScheme);
        }

        protected internal sealed override void OnHostingFormLoaded([NotNull] Form form)
        {
            if (form is T hostingForm && !IsExpired)
                OnHostingFormLoaded(hostingForm);
        }

        protected internal sealed override void OnLocalizing([NotNull] Form form)
        {
            if (form is T hostingForm && !IsExpired)
                OnLocalizing(hostingForm);
        }

        #endregion

        public CitaviAddOn() { }

        /// <summary>
        /// Use this constructor to make the add-on time-limited. After the given moment every
        /// sealed hook stops forwarding; see IsExpired.
        /// </summary>
        protected CitaviAddOn(DateTime expirationDate)
        {
            _expirationDate = expirationDate;
        }

        #region Events and Public methods

        /// <summary>
        /// Override points for add-on authors. They are called only with forms of type T and only
        /// while the add-on is not expired.
        /// </summary>
        public virtual void OnApplicationIdle([NotNull] T form) { }

        public virtual void OnBeforePerformingCommand([NotNull] T form, [NotNull] BeforePerformingCommandEventArgs e) { }

        public virtual void OnChangingColorScheme([NotNull] T form, [NotNull] ColorScheme colorScheme) { }

        public virtual void OnHostingFormLoaded([NotNull] T form) { }

        public virtual void OnLocalizing([NotNull] T form) { }

        #endregion
    }
}
