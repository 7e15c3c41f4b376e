// Stand-in for the Unity engine: scene loading by name, from the builders that the host registers.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static readonly Dictionary<string, Action> builders = new();
    public static Action<string> sceneLoaded;
    static string pending;

    public static void LoadScene(string name) => pending = name;

    internal static void LoadPending()
    {
        if (pending == null) return;
        var name = pending;
        pending = null;
        Engine.objects.Clear();
        Engine.routines.Clear();
        // An unknown name throws here, where Unity logs an error and loads nothing.
        builders[name]();
        sceneLoaded?.Invoke(name);
        Engine.Call("Start");
    }
}
