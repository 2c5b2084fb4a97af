// Stand-in for Unity's UI and scene modules (UnityEngine.UI, UnityEngine.SceneManagement), written
// from the game's calls: Unity itself can't be had here. Plain: the widgets keep what the scripts
// set for the host to show, and a scene request is recorded for the host.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public float fillAmount = 1;
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.requestedScene = sceneBuildIndex;
	}
}
