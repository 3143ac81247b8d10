// The start: runs the game from the splash screen to a finished level and back, as a player would,
// printing a line a step of what the scripts did, read back from the objects.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static readonly string[] Flags = { "lvl1_Complete", "lvl1_ChicksCollected", "lvl1_NoDeaths" };

    public static void Main()
    {
        Scenes.Start(Path.Combine(AppContext.BaseDirectory, "prefs.txt"));
        Console.WriteLine("saved at start: " + Saved());
        Scenes.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu");
        Scenes.Run(1);
        Console.WriteLine($"after the splash screen, at {Time.time:0.0} s: scene {SceneManager.GetActiveScene().name}");

        MainMenu menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        menu.NewGame();
        Scenes.Run(2);
        Console.WriteLine("New Game: scene " + SceneManager.GetActiveScene().name);

        ChickenController chicken = UnityEngine.Object.FindObjectOfType<ChickenController>();
        Rigidbody2D body = chicken.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 1);
        Scenes.Run(3);
        Input.SetAxis("Horizontal", 0);
        Console.WriteLine($"run right: velocity {body.velocity}, facing {chicken.transform.localScale.x}");
        Input.Press(KeyCode.UpArrow);
        Scenes.Run(2);
        Console.WriteLine($"jump: velocity {body.velocity}");

        Touch(chicken, "Chick", "OnCollisionEnter2D");
        Console.WriteLine("touch the chick: HUD " + GameObject.FindGameObjectWithTag("Finish").GetComponent<UnityEngine.UI.Text>().text);
        Touch(chicken, "Checkpoint", "OnTriggerEnter2D");
        Console.WriteLine("touch the checkpoint: respawn point " + chicken.m_respawnPosition);
        Touch(chicken, "Spikes", "OnCollisionEnter2D");
        Scenes.Run(60);
        Console.WriteLine("touch the hazard: respawned at " + chicken.transform.position);
        Touch(chicken, "Exit", "OnCollisionEnter2D");
        Console.WriteLine($"touch the destination: time scale {Time.timeScale}, badges shown: " + Shown());

        UnityEngine.Object.FindObjectOfType<LevelUI>().BackToMenu();
        Scenes.Run(2);
        Console.WriteLine($"back to the menu: scene {SceneManager.GetActiveScene().name}, saved {Saved()}");
        menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        menu.LevelSelect();
        Scenes.Run(2);
        Console.WriteLine("level select: badges shown: " + Shown());
        menu.QuitGame();
        Scenes.Run(1);
        Console.WriteLine("Quit: running " + EngineLoop.Running);
    }

    // The chicken goes to the named object and the contact is delivered.
    static void Touch(ChickenController chicken, string name, string message)
    {
        GameObject other = GameObject.Find(name);
        chicken.transform.position = other.transform.position;
        Scenes.Contact(chicken.gameObject, other, message);
        Scenes.Run(1);
    }

    static string Shown() => string.Join(" ", EngineLoop.Objects.Where(g => g.name.Contains("Badge") && g.activeInHierarchy).Select(g => g.name));

    static string Saved() => string.Join(", ", Flags.Select(f => f + "=" + PlayerPrefs.GetString(f, "False")));
}
