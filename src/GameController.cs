/*
 * Reloads the active scene by its build index, through the static Instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restarts the level.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    void Awake()
    {
        Instance = this;
    }

    public void RESTART()
    {
        // Using the active scene's own index makes this restart whichever level is open.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
