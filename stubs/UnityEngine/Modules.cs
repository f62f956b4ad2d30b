// Stand-in for the Unity engine's UI, scene-management and advertisement modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.Advertisements).
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Next frame every object of the loaded scene goes and the named scene is built; an unknown name logs an error.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) { return UnityHost.LoadSceneAsync(sceneName); }
	}
}

// Named by `using` lines only; the scripts call nothing in it.
namespace UnityEngine.Advertisements { }
