/*
 * When its object starts, sends eight Firebase Analytics events in one pass. Each event carries
 * the active scene's build index as "Level" followed by that number, and nothing is sent after
 * Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class GameAnalyCall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This uses the name, parameter-name, parameter-value overload, so with build index 3 it
        // sends event LevelProgression with parameter Started set to "Level3".
        FirebaseAnalytics.LogEvent("LevelProgression", "Started", "Level" + SceneManager.GetActiveScene().buildIndex);
        FirebaseAnalytics.LogEvent("LevelProgression", "Completed", "Level" + SceneManager.GetActiveScene().buildIndex);
        FirebaseAnalytics.LogEvent("LevelProgression", "Failed", "Level" + SceneManager.GetActiveScene().buildIndex);
        // Here the level text is the parameter name and the click label is the value, so build
        // index 3 gives parameter Level3 set to ": PauseClicked".
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PauseClicked");
        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": NextClicked");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": PlayClicked");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": MoreAppsClicked");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "Level" + SceneManager.GetActiveScene().buildIndex.ToString(), ": RateUsClicked");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
