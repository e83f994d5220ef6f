namespace GenIA.Properties {
    
    
    /// <summary>
    /// The user settings that Helpers/SettingsHelper.cs reads and writes. Defaults are those that
    /// SettingsHelper.ResetToDefaults sets; Application_IsFirstTime starts true so the first start
    /// resets them.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Application_IsFirstTime {
            get {
                return ((bool)(this["Application_IsFirstTime"]));
            }
            set {
                this["Application_IsFirstTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmMain_IsFirstTime {
            get {
                return ((bool)(this["FrmMain_IsFirstTime"]));
            }
            set {
                this["FrmMain_IsFirstTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FrmMain_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmMain_Location"]));
            }
            set {
                this["FrmMain_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size FrmMain_Size {
            get {
                return ((global::System.Drawing.Size)(this["FrmMain_Size"]));
            }
            set {
                this["FrmMain_Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public ushort FrmMain_WindowState {
            get {
                return ((ushort)(this["FrmMain_WindowState"]));
            }
            set {
                this["FrmMain_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool FrmStage_IsFirstTime {
            get {
                return ((bool)(this["FrmStage_IsFirstTime"]));
            }
            set {
                this["FrmStage_IsFirstTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point FrmStage_Location {
            get {
                return ((global::System.Drawing.Point)(this["FrmStage_Location"]));
            }
            set {
                this["FrmStage_Location"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800, 600")]
        public global::System.Drawing.Size FrmStage_Size {
            get {
                return ((global::System.Drawing.Size)(this["FrmStage_Size"]));
            }
            set {
                this["FrmStage_Size"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public ushort FrmStage_WindowState {
            get {
                return ((ushort)(this["FrmStage_WindowState"]));
            }
            set {
                this["FrmStage_WindowState"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool General_AutoSave {
            get {
                return ((bool)(this["General_AutoSave"]));
            }
            set {
                this["General_AutoSave"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public ushort General_GraphicsQuality {
            get {
                return ((ushort)(this["General_GraphicsQuality"]));
            }
            set {
                this["General_GraphicsQuality"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("pt-BR")]
        public string General_Language {
            get {
                return ((string)(this["General_Language"]));
            }
            set {
                this["General_Language"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string General_LastDialogDirectory {
            get {
                return ((string)(this["General_LastDialogDirectory"]));
            }
            set {
                this["General_LastDialogDirectory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool General_TextToSpeech {
            get {
                return ((bool)(this["General_TextToSpeech"]));
            }
            set {
                this["General_TextToSpeech"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Stage_IsEmbedded {
            get {
                return ((bool)(this["Stage_IsEmbedded"]));
            }
            set {
                this["Stage_IsEmbedded"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public int Stage_Fps {
            get {
                return ((int)(this["Stage_Fps"]));
            }
            set {
                this["Stage_Fps"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public ushort Stage_GraphicsQuality {
            get {
                return ((ushort)(this["Stage_GraphicsQuality"]));
            }
            set {
                this["Stage_GraphicsQuality"] = value;
            }
        }
    }
}
