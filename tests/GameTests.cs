/*
 * Xunit tests that build GameScene afresh before each test and drive it with the same
 * space-separated commands as the console host. Each test then checks the player, camera,
 * background, ground or rocks after runs of 0.02 s frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Engine.scenes["GameScene"] = Game.Build;
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// This is read through Game.ui on every access, so after a reload it gives the new player.
    /// </summary>
    GameObject Player => Game.ui.player;
    float X => Player.transform.position.x;
    float CameraX => Camera.main.transform.position.x;

    void Run(string lines) => lines.Split(' ').ToList().ForEach(Game.Run);

    [Fact]
    public void WaitsPausedUntilPlay()
    {
        Run("50 play 10");
        Assert.False(Game.ui.playButton.activeSelf);
        // Ten frames of 0.02 s at the charSpeed of 5 set in Build give the expected 1.
        Assert.Equal(1, X, 3);
    }

    [Fact]
    public void RunsScoresAndSpeedsUp()
    {
        // The spawner goes first, so no rock can end the 1600-frame run.
        Object.Destroy(Object.FindObjectsOfType<RockSpawner>()[0]);
        Run("play 1600");
        Assert.Equal(((int)X).ToString(), Game.ui.scoreDisplay.GetComponent<Text>().text);
        Assert.Equal(5.8f, Player.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void JumpsFromTheGroundOnly()
    {
        Run("play 10 jump 40");
        Assert.True(Player.transform.position.y > 1 && Player.GetComponent<AudioSource>().isPlaying && Player.GetComponent<Animator>().bools["Jump"]);
        // The second press comes while the player is expected to be airborne, so it should be
        // ignored and the player should land back at 0.5.
        Run("jump 60");
        Assert.Equal(0.5f, Player.transform.position.y, 3);
        Assert.False(Player.GetComponent<Animator>().bools["Jump"]);
    }

    [Fact]
    public void CrashShowsTryAgainAndPauses()
    {
        Run("play 400");
        Assert.True(Game.ui.tryAgainButton.activeSelf && Time.timeScale == 0);
    }

    [Fact]
    public void TryAgainReloadsGameScene()
    {
        Run("play 400 again 10");
        Assert.True(Game.ui.playButton.activeSelf && X == 0);
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        Run("play 50");
        Assert.Equal(X + 4, CameraX);
    }

    [Fact]
    public void BackgroundMovesAndWraps()
    {
        Run("play 150");
        Assert.Equal(X / 2, Game.background.position.x, 3);
        Assert.True(Game.background.GetChild(0).position.x > CameraX);
    }

    [Fact]
    public void GroundReplicatesAheadOfTheCamera()
    {
        Run("play 150");
        Assert.Single(Game.Tagged("Ground"), g => g.GetComponent<ReplicatingGround>() != null);
        Assert.True(Game.Tagged("Ground").Max(g => g.transform.position.x) > CameraX);
    }

    [Fact]
    public void RocksSpawnBetweenTheBoundsAndGoAfterFourSeconds()
    {
        Run("play");
        // Without its Rigidbody2D the player takes no part in Physics, so no rock can end the run.
        Object.Destroy(Player.GetComponent<Rigidbody2D>());
        int frames = 0;
        for (; Game.Tagged("Rock").Length == 0; frames++)
        {
            Run("1");
        }
        // 50 and 150 frames are the 1 s and 3 s spawn bounds at 0.02 s per frame.
        Assert.InRange(frames, 50, 151);
        GameObject rock = Game.Tagged("Rock")[0];
        // The spawner hangs under the camera 8 units ahead of it.
        Assert.Equal(CameraX + 8, rock.transform.position.x);
        // 200 frames are 4 s, so the rock must still be present and then gone one frame later.
        Run("200");
        Assert.Contains(rock, Engine.scene);
        Run("1");
        Assert.DoesNotContain(rock, Engine.scene);
    }
}
