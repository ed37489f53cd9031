namespace ZenlaNia.Citavi.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceOCLC {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceOCLC() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenlaNia.Citavi.Properties.ResourceOCLC", typeof(ResourceOCLC).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   -Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string clientId {
            get {
                return ResourceManager.GetString("clientId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string clientSecret {
            get {
                return ResourceManager.GetString("clientSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string grant_type {
            get {
                return ResourceManager.GetString("grant_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string scope {
            get {
                return ResourceManager.GetString("scope", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string UrlApi {
            get {
                return ResourceManager.GetString("UrlApi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine angepasste Ressource des Typs System.String nach.
        /// </summary>
        internal static string UrlToken {
            get {
                return ResourceManager.GetString("UrlToken", resourceCulture);
            }
        }
    }
}
