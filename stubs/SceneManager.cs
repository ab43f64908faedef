// A plain stand-in for Unity's scene loading.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static System.Action[] scenes;

    public static void LoadSceneAsync(int sceneBuildIndex)
    {
        Engine.scene.ForEach(Object.Destroy);
        scenes[sceneBuildIndex]();
    }
}
