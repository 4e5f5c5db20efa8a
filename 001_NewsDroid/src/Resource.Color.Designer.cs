namespace News.Droid {
    
    
    /// <summary>
    ///  Represents the Resource constants.
    ///  See https://docs.microsoft.com/en-us/xamarin/android/platform/resources/providing-resources
    /// </summary>
    public partial class Resource {
        
        public partial class Color {
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
    }
}
