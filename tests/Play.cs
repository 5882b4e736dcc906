// Drives the game through the start (Example.Launcher): a fresh engine and a temporary PlayerPrefs file per test.
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class Play : IDisposable
    {
        protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

        /// <summary>Starts the game with these saved prefs (as a earlier run left them).</summary>
        protected void Start(Action savedBefore = null)
        {
            PlayerPrefs.FilePath = Prefs;
            savedBefore?.Invoke();
            Launcher.Boot(Prefs);
        }

        /// <summary>Prefs as a player who finished level 1 and saw the intro left them, with this much cash.</summary>
        protected static void Saved(float cash)
        {
            PlayerPrefs.SetInt("Level1CompletedOnce", 1);
            PlayerPrefs.SetInt("StoryVideoDisplayed", 1);
            PlayerPrefs.SetFloat("Cash", cash);
        }

        /// <summary>Starts the game and goes straight to the city (scene 1), as Load Game does.</summary>
        protected void StartCity(Action savedBefore = null)
        {
            Start(savedBefore);
            Host.LoadScene(1);
            Host.Run(0.1f);
        }

        /// <summary>Runs typed commands, one a line, and returns what they printed.</summary>
        protected static string Do(params string[] lines)
        {
            var o = "";
            foreach (var l in lines) o += Launcher.Exec(l);
            return o;
        }

        protected static string Screen() => Launcher.Exec("show");
        protected static GameObject Find(string name) => GameObject.Find(name);

        public void Dispose()
        {
            if (File.Exists(Prefs)) File.Delete(Prefs);
        }
    }
}
