using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene by build index and reports the load to analytics.
/// </summary>
public static class SceneLoadAnalytics
{
    public static AsyncOperation SceneLoadAsync(int scene)
    {
        UserAnalytics.PushMessageSent("Загрузка сцены " + scene);
        return SceneManager.LoadSceneAsync(scene);
    }
}
