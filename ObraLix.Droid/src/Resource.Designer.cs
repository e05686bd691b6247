#pragma warning disable 1591

namespace ObraLix.Droid {
    
    
    public partial class Resource {
        
        public partial class Style {
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Xml {
            
            // aapt resource value: 0x7f080000
            public const int xamarin_essentials_fileprovider_file_paths = 2131230720;
            
            static Xml() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
