// A plain stand-in for the Unity engine's scene manager: scenes are the builders that the host
// added, by build index, name or path; a load takes effect at the start of the next frame.
using System.IO;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Host.pendingScene = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(Host.scenes.FindIndex(s => s.path == sceneName || Path.GetFileNameWithoutExtension(s.path) == sceneName));
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Host.activeScene, name = Path.GetFileNameWithoutExtension(Host.scenes[Host.activeScene].path) };
		}
	}
}
