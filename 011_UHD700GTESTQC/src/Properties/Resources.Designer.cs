namespace UHD_700G_TEST_QC.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class for the firmware images the tool loads. Resources.resx holds
    ///   blank placeholders; the real images are not part of the sources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UHD_700G_TEST_QC.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static byte[] FX3_2080 {
            get {
                object obj = ResourceManager.GetObject("FX3_2080", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] LCU_300G2_TEST {
            get {
                object obj = ResourceManager.GetObject("LCU_300G2_TEST", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SRAM_QC {
            get {
                object obj = ResourceManager.GetObject("SRAM_QC", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SYS_2005 {
            get {
                object obj = ResourceManager.GetObject("SYS_2005", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] SYS200G {
            get {
                object obj = ResourceManager.GetObject("SYS200G", resourceCulture);
                return ((byte[])(obj));
            }
        }
    }
}
