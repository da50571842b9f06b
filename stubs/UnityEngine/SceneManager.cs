// Stand-in for the Unity engine: scene loading. The scene is built by the builder the host
// registered in Engine.scenes, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
