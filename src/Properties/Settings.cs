/*
 * Exposes the program's application-scoped settings, a website link per language and the API
 * address, which ApplicationSettingsBase reads from the configuration file, falling back to each
 * attribute's default value. C.S hands out the single Default instance, and App.CheckForUpdates
 * passes ApiUrl to the API call.
 */
namespace VideoCompressor.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once and wrapped by Synchronized, so every caller shares one instance whose
        /// access is locked.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application-scoped, so the property has no setter and the value cannot be changed while
        /// the program runs.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.example/en/")]
        public string WebsiteLink_en {
            get {
                // The indexer key must equal a declared setting name, or the lookup throws instead
                // of returning null.
                return ((string)(this["WebsiteLink_en"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.example/de/")]
        public string WebsiteLink_de {
            get {
                return ((string)(this["WebsiteLink_de"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8731/api/")]
        public string ApiUrl {
            get {
                return ((string)(this["ApiUrl"]));
            }
        }
    }
}
