/*
 * Reloads the game scene when reset, and resumes play by setting the time scale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneM : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }


    public void ResetStage()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void Play()
    {
        Time.timeScale = 1.0f;
    }
}
