/*
 * Exposes the application's user settings as string properties over ApplicationSettingsBase's
 * indexer, through one shared instance, Default. Each property reads and writes the entry whose
 * key equals its name; when no stored value exists, the DefaultSettingValue text is returned.
 * Values stay strings, so callers parse numbers and names themselves.
 */
namespace Dalnonia.SICom.Infrastructure.Configuration.Properties {
    
    
    /// <summary>
    /// The user settings that AppConfigurationService loads and saves. Every setting is a
    /// user-scoped string, so Save() writes them to the user's user.config; the defaults match
    /// the port settings of the application's own settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that reads and writes through Default from
        /// several threads are serialized; it is created when the class is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// UserScopedSetting makes the value writable at run time and kept per user;
        /// DebuggerNonUserCode lets the debugger step over the accessors.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AEF24998-A975-41DF-B58F-C70004E9CB6B")]
        public string Flavour {
            get {
                // The indexer key must stay identical to the property name; an unknown key throws
                // SettingsPropertyNotFoundException.
                return ((string)(this["Flavour"]));
            }
            set {
                // Assigning changes only the in-memory value; it is kept only once Save is called.
                this["Flavour"] = value;
            }
        }
        
        /// <summary>
        /// The default "en-US" is returned as plain text, not as a culture object.
        /// </summary>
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
        
        /// <summary>
        /// Kept as text: a caller needing the number parses "8" to 8 itself, and a non-numeric user
        /// value fails only at that parse.
        /// </summary>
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
        
        /// <summary>
        /// Parity, stop bits and flow are stored as names, "None", "One" and "None" by default, not
        /// as numbers.
        /// </summary>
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
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultTimeOut {
            get {
                return ((string)(this["DefaultTimeOut"]));
            }
            set {
                this["DefaultTimeOut"] = value;
            }
        }
        
        /// <summary>
        /// The indexer key is DefaultAdress exactly as the property, so stored user.config entries
        /// and callers use that spelling.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string DefaultAdress {
            get {
                return ((string)(this["DefaultAdress"]));
            }
            set {
                this["DefaultAdress"] = value;
            }
        }
        
        /// <summary>
        /// The default "0" is a string, so code testing it must compare text or parse it rather
        /// than read it as a bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public string DefaultEnableLog {
            get {
                return ((string)(this["DefaultEnableLog"]));
            }
            set {
                this["DefaultEnableLog"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DefaultPathLog {
            get {
                return ((string)(this["DefaultPathLog"]));
            }
            set {
                this["DefaultPathLog"] = value;
            }
        }
        
        /// <summary>
        /// DefaultSpeedMeasurements, DefaultSpeedCounters and DefaultSpeedStates are separate keys
        /// with the same default "1000", so each can change without the others.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultSpeedMeasurements {
            get {
                return ((string)(this["DefaultSpeedMeasurements"]));
            }
            set {
                this["DefaultSpeedMeasurements"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultSpeedCounters {
            get {
                return ((string)(this["DefaultSpeedCounters"]));
            }
            set {
                this["DefaultSpeedCounters"] = value;
            }
        }
        
        /// <summary>
        /// As with every setting here, a saved user value replaces this default for that user only.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1000")]
        public string DefaultSpeedStates {
            get {
                return ((string)(this["DefaultSpeedStates"]));
            }
            set {
                this["DefaultSpeedStates"] = value;
            }
        }
    }
}
