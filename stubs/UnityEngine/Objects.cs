// Stand-in for the Unity engine's object types. Sprite and GameObject are blank placeholders:
// there is no renderer or scene here.
namespace UnityEngine
{
    public class Object { }

    /// <summary>
    /// An asset; Resources.Load creates and fills one, then calls its OnEnable.
    /// </summary>
    public class ScriptableObject : Object { }

    public class Sprite : Object { }

    public class GameObject : Object { }
}
