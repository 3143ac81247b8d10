using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new engine with a prefs file of its own, and opens a scene as the example builds it.
public abstract class EngineTest : IDisposable
{
    protected readonly string m_prefs = Path.GetTempFileName();

    protected EngineTest()
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = m_prefs;
    }

    // Prefs saved before this are what the scene starts with.
    protected void Open(string scene)
    {
        Scenes.Start(m_prefs, scene);
    }

    protected static void Save(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => GameObject.Find(name);

    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(m_prefs);
    }
}
