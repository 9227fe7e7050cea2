// Stand-in for Unity's scene loading, not Unity itself: a load drops every object and has the host build the scene.
using System;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Action<int> sceneBuilder;

    public static void LoadScene(int sceneBuildIndex)
    {
        GameObject.all.Clear();
        sceneBuilder(sceneBuildIndex);
    }
}
