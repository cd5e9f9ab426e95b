/*
 * Pauses the game at start and shows the player's distance each frame. On death it shows the retry
 * button and pauses again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManage : MonoBehaviour
{
    public GameObject scoreDisplay;
    private Text scoreTxt;
    public GameObject tryAgainButton;
    public GameObject playButton;
    public GameObject player;
    private Character playerChar;


    void Start()
    {
        playerChar = player.GetComponent<Character>();
        scoreTxt = scoreDisplay.GetComponent<Text>();
        Time.timeScale = 0f;
    }

    void Update()
    {
        scoreTxt.text = playerChar.distanceCovered.ToString();
        if(playerChar.isDead)
        {
            TryAgain();
            // Clearing the flag makes the retry screen trigger once per death instead of every
            // frame.
            playerChar.isDead = false;
        }
    }

    private void TryAgain()
    {
        tryAgainButton.SetActive(true);
        Time.timeScale = 0f;
    }

    public void Play()
    {
        playButton.SetActive(false);
    }


}
