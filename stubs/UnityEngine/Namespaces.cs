// Stand-in for the engine's sub-namespaces that the scripts import without using anything from them:
// one type each, so that the using directives resolve.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
}

namespace UnityEngine.UI
{
	public class Selectable : UnityEngine.MonoBehaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : UnityEngine.MonoBehaviour
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global, FriendsOnly }
}
