namespace ZenlaNia.Citavi.DbServer.Management.Shell.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.product-vendor.example/c6dbserver")]
        public string ManualURL {
            get {
                return ((string)(this["ManualURL"]));
            }
            set {
                this["ManualURL"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.product-vendor.example/c6dbserver-fulltext")]
        public string ManualURLFullText {
            get {
                return ((string)(this["ManualURLFullText"]));
            }
            set {
                this["ManualURLFullText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://www.product-vendor.example/shop")]
        public string ManualURLShop {
            get {
                return ((string)(this["ManualURLShop"]));
            }
            set {
                this["ManualURLShop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("240")]
        public int MaxPathLengthForNotification {
            get {
                return ((int)(this["MaxPathLengthForNotification"]));
            }
            set {
                this["MaxPathLengthForNotification"] = value;
            }
        }
    }
}
