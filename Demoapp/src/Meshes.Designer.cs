namespace Demoapp {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Meshes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Meshes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Demoapp.Meshes", typeof(Meshes).Assembly);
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
        
        internal static string footest {
            get {
                return ResourceManager.GetString("footest", resourceCulture);
            }
        }
        
        internal static string hammer {
            get {
                return ResourceManager.GetString("hammer", resourceCulture);
            }
        }
        
        internal static string machinery {
            get {
                return ResourceManager.GetString("machinery", resourceCulture);
            }
        }
        
        internal static string machinery_joined {
            get {
                return ResourceManager.GetString("machinery_joined", resourceCulture);
            }
        }
        
        internal static string machinery2ase {
            get {
                return ResourceManager.GetString("machinery2ase", resourceCulture);
            }
        }
        
        internal static string testCube {
            get {
                return ResourceManager.GetString("testCube", resourceCulture);
            }
        }
        
        internal static string testcubemulti {
            get {
                return ResourceManager.GetString("testcubemulti", resourceCulture);
            }
        }
        
        internal static string wideloadtextstone {
            get {
                return ResourceManager.GetString("wideloadtextstone", resourceCulture);
            }
        }
    }
}
