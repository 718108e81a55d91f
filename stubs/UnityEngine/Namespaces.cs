// Stand-in for the Unity engine: namespaces src imports but uses nothing from (a namespace exists for another
// assembly only through a type in it, hence one internal marker type each).
namespace UnityEngine.UI { internal static class NamespaceMarker { } }
namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.EventSystems { internal static class NamespaceMarker { } }
