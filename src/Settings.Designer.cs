namespace VEGASQuickRender.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet 8K 4320p 59.94 fps")]
        public string favTemplate1 {
            get {
                return ((string)(this["favTemplate1"]));
            }
            set {
                this["favTemplate1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet 8K 4320p 50 fps")]
        public string favTemplate2 {
            get {
                return ((string)(this["favTemplate2"]));
            }
            set {
                this["favTemplate2"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet 5K 2880p 59.94 fps")]
        public string favTemplate3 {
            get {
                return ((string)(this["favTemplate3"]));
            }
            set {
                this["favTemplate3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet 5K 2880p 50 fps")]
        public string favTemplate4 {
            get {
                return ((string)(this["favTemplate4"]));
            }
            set {
                this["favTemplate4"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes 422 3840x2160-59.94p")]
        public string favTemplate5 {
            get {
                return ((string)(this["favTemplate5"]));
            }
            set {
                this["favTemplate5"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes HQ - 3840x2160-59.94p")]
        public string favTemplate6 {
            get {
                return ((string)(this["favTemplate6"]));
            }
            set {
                this["favTemplate6"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes XQ - 3840x2160-59.94p")]
        public string favTemplate7 {
            get {
                return ((string)(this["favTemplate7"]));
            }
            set {
                this["favTemplate7"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes 422 3840x2160-50p")]
        public string favTemplate8 {
            get {
                return ((string)(this["favTemplate8"]));
            }
            set {
                this["favTemplate8"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes HQ - 3840x2160-50p")]
        public string favTemplate9 {
            get {
                return ((string)(this["favTemplate9"]));
            }
            set {
                this["favTemplate9"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ProRes XQ - 3840x2160-50p")]
        public string favTemplate10 {
            get {
                return ((string)(this["favTemplate10"]));
            }
            set {
                this["favTemplate10"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet HD 1080i 50 fps")]
        public string favTemplate11 {
            get {
                return ((string)(this["favTemplate11"]));
            }
            set {
                this["favTemplate11"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet HD 1080i 60 fps")]
        public string favTemplate12 {
            get {
                return ((string)(this["favTemplate12"]));
            }
            set {
                this["favTemplate12"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("H.264 - Voukoder")]
        public string autoRender {
            get {
                return ((string)(this["autoRender"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Internet HD 1080p 25 fps")]
        public string otherTemplatesCombo {
            get {
                return ((string)(this["otherTemplatesCombo"]));
            }
            set {
                this["otherTemplatesCombo"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastUsedFolder {
            get {
                return ((string)(this["LastUsedFolder"]));
            }
            set {
                this["LastUsedFolder"] = value;
            }
        }
    }
}
