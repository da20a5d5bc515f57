// Stand-in for the Unity engine so that the mod builds outside Unity: only the names that SrtMedia.cs's usings need.
namespace UnityEngine
{
    /// <summary>
    /// Empty here, unlike Unity's Object, which has members.
    /// </summary>
    public class Object
    {
    }
}

namespace UnityEngine.UI
{
}

namespace TMPro
{
}
