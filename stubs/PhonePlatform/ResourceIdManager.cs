// Stands in for Android.Runtime.ResourceIdManager (Mono.Android), which Resource.Designer.cs calls to
// renumber the resource ids of referenced libraries at run time; off a phone there are no ids to renumber.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}
