/*
 * Exposes the suite's fixed configuration values through one synchronized ApplicationSettingsBase
 * instance reached as Settings.Default. Each property reads its entry by name from the settings
 * store, and when the application's config file has no value, the DefaultSettingValue attribute on
 * that property supplies it. Every property here is application-scoped and has only a getter, so
 * code cannot change these values at run time; a different value has to come from the config file.
 */
namespace Ipe300Common.Properties {
    /// <summary>
    /// Settings shared by every program of the suite. Public, because the programs read them
    /// (Language and RegistryProgrammerPath are registry paths, the file names are relative to
    /// IpeInfo.CurrentProjectFolderPath).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the instance so its indexer is locked, which lets several threads
        /// read settings at once; the instance is created when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Authorization.dat")]
        public string SecurityFileName {
            get {
                // The indexer key must match the property name; a mismatched key throws
                // SettingsPropertyNotFoundException on read.
                return ((string)(this["SecurityFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JobSetting.xml")]
        public string JobSettingFileName {
            get {
                return ((string)(this["JobSettingFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JobliteSetting.xml")]
        public string JobliteSettingFileName {
            get {
                return ((string)(this["JobliteSettingFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DownloadProject")]
        public string DownloadProjectFolder {
            get {
                return ((string)(this["DownloadProjectFolder"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SOFTWARE\\FensaTor\\IPE-ALL300G")]
        public string Language {
            get {
                return ((string)(this["Language"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SOFTWARE\\FensaTor\\IPE-ALL300G")]
        public string RegistryProgrammerPath {
            get {
                return ((string)(this["RegistryProgrammerPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(".300G")]
        public string ProgramDriverExtension {
            get {
                return ((string)(this["ProgramDriverExtension"]));
            }
        }
    }
}
