using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new engine with a prefs file of its own, and opens a scene as the example builds it.
public abstract class EngineTest : IDisposable
{
    protected readonly string m_prefs = Path.GetTempFileName();

    protected void Open(string scene)
    {
        File.Delete(m_prefs);
        Scenes.Start(m_prefs, scene);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => GameObject.Find(name);

    public void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(m_prefs);
    }
}
