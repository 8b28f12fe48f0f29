namespace WashGUI_ArcMap10.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        internal void LoadConfigFile()
        {
            //Nothing
        }
        internal void SaveConfigFile()
        {
            try
            {
                // Mono saves a setting still at its default as empty, so each one is set to its value first.
                foreach (global::System.Configuration.SettingsProperty p in this.Properties)
                    this[p.Name] = this[p.Name];
                this.Save();
            }
            catch (global::System.Exception ex)
            {
                Util.ReportException("Error in SaveConfigFile", ex);
            }
        }

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastSeedPath {
            get {
                return ((string)(this["LastSeedPath"]));
            }
            set {
                this["LastSeedPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Core\\WashModel.mdb")]
        public string ModelMDBPath {
            get {
                return ((string)(this["ModelMDBPath"]));
            }
            set {
                this["ModelMDBPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Core\\WashGrid.shp")]
        public string WashGridPath {
            get {
                return ((string)(this["WashGridPath"]));
            }
            set {
                this["WashGridPath"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\Support\\Elevation")]
        public string ElevationFolderPath
        {
            get
            {
                return ((string)(this["ElevationFolderPath"]));
            }
            set
            {
                this["ElevationFolderPath"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RainfallFolderPath {
            get {
                return ((string)(this["RainfallFolderPath"]));
            }
            set {
                this["RainfallFolderPath"] = value;
            }
        }
    }
}
