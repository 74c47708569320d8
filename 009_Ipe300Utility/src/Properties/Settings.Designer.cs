namespace Ipe300Utility.Properties {
    // このクラスにはカスタム動作を追加できます。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ALL300G")]
        public string ProgrammerName {
            get {
                return ((string)(this["ProgrammerName"]));
            }
            set {
                this["ProgrammerName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Software\\\\FensaTor\\\\IPE-ALL300G")]
        public string RegisterPath {
            get {
                return ((string)(this["RegisterPath"]));
            }
            set {
                this["RegisterPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ChecksumLength {
            get {
                return ((string)(this["ChecksumLength"]));
            }
            set {
                this["ChecksumLength"] = value;
            }
        }
        
        public Settings() {
        }
    }
}
