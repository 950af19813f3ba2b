namespace DownloadCenter.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Program used to log data from the EZSlamX Device.  Our innovative design measures and stores door closing data for the complete closing event.  The software translates subjective impressions into objective numbers. Comes with 22 different graphs to identify the metrics. ")]
        public string ezslamxdescription {
            get {
                return ((string)(this["ezslamxdescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Calibrate any of our devices the way you want!")]
        public string ezcalibratedescription {
            get {
                return ((string)(this["ezcalibratedescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"With Audit you can record, analyze, and report data to measure door characteristics from one EZSpeed, EZPressure, or EZEnergy.  You can organize measurements by vehicle and door with our builtin barcode scanner support and export data to a file or picture for presentations.")]
        public string auditdescription {
            get {
                return ((string)(this["auditdescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"This Software is designed specifically to work with EZSpeed to operate on a production line.  It contains features such as barcode scanning and can read vin numbers.  Gives you easy access to your data and supports a touch screen interface.")]
        public string plsdescription {
            get {
                return ((string)(this["plsdescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Collect diagnostic data on all our devices that we offer?")]
        public string ezdiagnosticdescription {
            get {
                return ((string)(this["ezdiagnosticdescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"EZ3D is an innovative camera system that utilizes a simpe point-and-shoot interface to measure relative surface with assembly deformations.  Measure gap/flush/sheer evolutions during climate tests and load test of a structure or assembly.")]
        public string ez3ddescription {
            get {
                return ((string)(this["ez3ddescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"EZMotion is a high speed stereo vision system which allows you to measure and record motion, relative motion, deformation of different components in a single sturcture and all be viewed through live camera feeds with limitless recording time.  ")]
        public string ezmotiondescription {
            get {
                return ((string)(this["ezmotiondescription"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"Really? Anything? ")]
        public string ezanythingdescription {
            get {
                return ((string)(this["ezanythingdescription"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Discovered {
            get {
                return ((bool)(this["Discovered"]));
            }
            set {
                this["Discovered"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DLHasUpdate {
            get {
                return ((bool)(this["DLHasUpdate"]));
            }
            set {
                this["DLHasUpdate"] = value;
            }
        }
    }
}
