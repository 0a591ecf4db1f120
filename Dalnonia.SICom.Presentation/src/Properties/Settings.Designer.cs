namespace Dalnonia.SICom.Presentation.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConfirmChangeConfiguration {
            get {
                return ((bool)(this["ConfirmChangeConfiguration"]));
            }
            set {
                this["ConfirmChangeConfiguration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultConfigurationFolder {
            get {
                return ((string)(this["DefaultConfigurationFolder"]));
            }
            set {
                this["DefaultConfigurationFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultSettingFolder {
            get {
                return ((string)(this["DefaultSettingFolder"]));
            }
            set {
                this["DefaultSettingFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultOscillosFolder {
            get {
                return ((string)(this["DefaultOscillosFolder"]));
            }
            set {
                this["DefaultOscillosFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultEventsFolder {
            get {
                return ((string)(this["DefaultEventsFolder"]));
            }
            set {
                this["DefaultEventsFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultDemandsFolder {
            get {
                return ((string)(this["DefaultDemandsFolder"]));
            }
            set {
                this["DefaultDemandsFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultFaultsFolder {
            get {
                return ((string)(this["DefaultFaultsFolder"]));
            }
            set {
                this["DefaultFaultsFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultFirstTable {
            get {
                return ((bool)(this["DefaultFirstTable"]));
            }
            set {
                this["DefaultFirstTable"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.200.100")]
        public string DefaultIp {
            get {
                return ((string)(this["DefaultIp"]));
            }
            set {
                this["DefaultIp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wired")]
        public string DefaultCommunication {
            get {
                return ((string)(this["DefaultCommunication"]));
            }
            set {
                this["DefaultCommunication"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("502")]
        public string DefaultTcpPort {
            get {
                return ((string)(this["DefaultTcpPort"]));
            }
            set {
                this["DefaultTcpPort"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultTimeoutGlobalRTU {
            get {
                return ((string)(this["DefaultTimeoutGlobalRTU"]));
            }
            set {
                this["DefaultTimeoutGlobalRTU"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string DefaultAddress {
            get {
                return ((string)(this["DefaultAddress"]));
            }
            set {
                this["DefaultAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("115200")]
        public string DefaultSpeed {
            get {
                return ((string)(this["DefaultSpeed"]));
            }
            set {
                this["DefaultSpeed"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public string DefaultLanguage {
            get {
                return ((string)(this["DefaultLanguage"]));
            }
            set {
                this["DefaultLanguage"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string DefaultParity {
            get {
                return ((string)(this["DefaultParity"]));
            }
            set {
                this["DefaultParity"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8")]
        public string DefaultDataBits {
            get {
                return ((string)(this["DefaultDataBits"]));
            }
            set {
                this["DefaultDataBits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("One")]
        public string DefaultStopBits {
            get {
                return ((string)(this["DefaultStopBits"]));
            }
            set {
                this["DefaultStopBits"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public string DefaultFlow {
            get {
                return ((string)(this["DefaultFlow"]));
            }
            set {
                this["DefaultFlow"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("502,2307")]
        public string TcpIpPort {
            get {
                return ((string)(this["TcpIpPort"]));
            }
            set {
                this["TcpIpPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("502")]
        public string DefaultTcpIpPort {
            get {
                return ((string)(this["DefaultTcpIpPort"]));
            }
            set {
                this["DefaultTcpIpPort"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.200.26")]
        public string DefaultTcpIp {
            get {
                return ((string)(this["DefaultTcpIp"]));
            }
            set {
                this["DefaultTcpIp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string DefaultLoadConfigurations {
            get {
                return ((string)(this["DefaultLoadConfigurations"]));
            }
            set {
                this["DefaultLoadConfigurations"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string DefaultAskConfirmationConfigurations {
            get {
                return ((string)(this["DefaultAskConfirmationConfigurations"]));
            }
            set {
                this["DefaultAskConfirmationConfigurations"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public string DefaultPasswordLenght {
            get {
                return ((string)(this["DefaultPasswordLenght"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("192.168.200.100")]
        public string DefaultDhcpIp {
            get {
                return ((string)(this["DefaultDhcpIp"]));
            }
            set {
                this["DefaultDhcpIp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultTimeoutGlobalTCP {
            get {
                return ((string)(this["DefaultTimeoutGlobalTCP"]));
            }
            set {
                this["DefaultTimeoutGlobalTCP"] = value;
            }
        }
    }
}
