// Stand-in for the loading screen: it loads the scene through the engine, with no screen between.
using UnityEngine.SceneManagement;

public class LO_LoadingScreen
{
    public static string prefabName;

    public static void LoadScene(int sceneIndex) { SceneManager.LoadSceneAsync(sceneIndex); }
}
