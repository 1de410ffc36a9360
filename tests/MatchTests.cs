using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MatchTests
{
    // Clicks Play with the cannon off and runs until the round is live.
    public static Arena Live()
    {
        Arena arena = Arena.Build(1);
        // The cannon is switched off so that no random items change scores or positions in tests
        // that start here.
        arena.cannon.enabled = false;
        Engine.Click(arena.playButton);
        // 9.2 s covers the opening plus the 0.5 s between GO!! and the live round that the first
        // test times.
        Engine.Run(9.2f);
        Assert.True(GameManager.isGameStart);
        return arena;
    }

    [Fact]
    public void PlayStartsTheMatchAfterTheOpening()
    {
        Arena arena = Arena.Build(1);
        GameManager gameManager = arena.gameManager;
        Engine.Click(arena.playButton);
        Assert.False(gameManager.menuCanvas.enabled);
        Assert.Equal(1, arena.dragonController.dragonCameraAnim.GetComponent<Camera>().depth);

        Engine.Run(6.7f);
        Text ready = gameManager.readyText.GetComponent<Text>();
        Assert.True(gameManager.readyText.activeSelf);
        Assert.Equal("Ready", ready.text);
        Assert.All(gameManager.scoresText, text => Assert.Equal("0", text.text));
        // A score given before the round is live is ignored, so scores[0] stays 0.
        gameManager.UpdateScore(1, 1);
        Assert.Equal(0, gameManager.scores[0]);

        Engine.Run(2f);
        Assert.Equal("GO!!", ready.text);
        Assert.True(gameManager.readyText.GetComponent<AudioSource>().isPlaying);
        Assert.False(GameManager.isGameStart);
        Engine.Run(0.5f);
        Assert.True(GameManager.isGameStart);
        Assert.False(gameManager.readyText.activeSelf);
    }

    [Fact]
    public void TimerEndsTheRoundAndThePodiumRanksByScore()
    {
        Arena arena = Live();
        GameManager gameManager = arena.gameManager;
        Engine.Run(3f);
        // Three seconds into the live round the clock shows 6, so a round runs 9 s.
        Assert.Equal("6", gameManager.timeText.text);
        // The first argument is a 1-based contestant number: 2 gets 3, 4 gets 2 and 1 gets 1. That
        // puts 3 in scoresText[1] and gives the expected podium Player 2 (3), Agent 2 (2), Player
        // 1 (1), Agent 1 (0).
        gameManager.UpdateScore(2, 3);
        gameManager.UpdateScore(4, 2);
        gameManager.UpdateScore(1, 1);
        Assert.Equal("3", gameManager.scoresText[1].text);

        Engine.Run(6f);
        Assert.False(GameManager.isGameStart);
        Assert.Equal("0", gameManager.timeText.text);
        Assert.False(gameManager.endGameCamera.activeSelf);
        Engine.Run(4f);
        Assert.True(gameManager.endGameCamera.activeSelf);
        string[] order = { "Player 2 Model", "Agent 2 Model", "Player 1 Model", "Agent 1 Model" };
        for (int place = 0; place < 4; place++)
        {
            Animator model = arena.finishController.RankingPosition[place].GetComponentInChildren<Animator>();
            Assert.Equal(order[place], model.gameObject.name);
            // Only the winner jumps; every other place plays the stun pose.
            Assert.Equal(place == 0, model.GetBool("isJump"));
            Assert.Equal(place != 0, model.GetBool("isStun"));
        }
    }

    [Fact]
    public void RematchStartsAFreshRoundAndReplacesThePodium()
    {
        Arena arena = Live();
        GameManager gameManager = arena.gameManager;
        gameManager.UpdateScore(3, 2);
        // 13 s is the 9 s round plus the 4 s before the podium; Agent 1 alone has points, so it
        // takes first place.
        Engine.Run(13f);
        Animator oldModel = arena.finishController.RankingPosition[0].GetComponentInChildren<Animator>();
        Assert.Equal("Agent 1 Model", oldModel.gameObject.name);

        Engine.Click(arena.rematchButton);
        Assert.False(gameManager.endGameCamera.activeSelf);
        Assert.Equal(new Vector3(150, 150, 150), arena.dragonController.dragonAnim.transform.localScale);
        // A rematch takes 12.2 s to go live, longer than the 9.2 s after Play, and it starts with
        // the scores reset to 0.
        Engine.Run(12.2f);
        Assert.True(GameManager.isGameStart);
        Assert.Equal(0, gameManager.scores[2]);
        gameManager.UpdateScore(2, 1);
        Engine.Run(13.1f);
        // A destroyed object compares equal to null, so the first podium's model is gone once the
        // second podium is shown.
        Assert.True(oldModel == null);
        Assert.Equal("Player 2 Model", arena.finishController.RankingPosition[0].GetComponentInChildren<Animator>().gameObject.name);
    }

    [Fact]
    public void PlayersWalkOnTheirAxesOnlyOnceTheRoundIsLive()
    {
        Arena arena = Arena.Build(1);
        PlayerController player1 = arena.contestants[0];
        PlayerController player2 = arena.contestants[1];
        // The axes are held from before Play, and the 9 s run shows that input is ignored until
        // the round goes live at 9.2 s.
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical2", -1);
        Engine.Click(arena.playButton);
        Engine.Run(9f);
        Assert.Equal(new Vector3(-3, 0.56f, -3), player1.transform.position);

        Engine.Run(1f);
        // About 0.8 s of walking at speed 4 moves player 1 from x -3 to near 0.2; player 2 moves a
        // similar distance toward negative z while its x stays at 3.
        Assert.InRange(player1.transform.position.x, -0.5f, 1f);
        Assert.InRange(player2.transform.position.z, -7f, -5.5f);
        Assert.Equal(3, player2.transform.position.x, 3);
        // Models turn to face the walk: moving along +x gives a yaw of 90, and moving along -z
        // gives a yaw of 180.
        Assert.Equal(90, player1.model.transform.eulerAngles.y, 1);
        Assert.Equal(180, player2.model.transform.eulerAngles.y, 1);
        Assert.True(player1.anim.GetBool("isMove"));
    }

    [Fact]
    public void SceneryTweensLoop()
    {
        Arena arena = Arena.Build(1);
        Transform wing = arena.angelWing.transform;
        Transform dragon = arena.dragonController.dragonAnim.transform;
        Engine.Run(0.5f);
        // The wing goes from 0.1 to 0.03 and back in 0.5 s steps, so the tween loops instead of
        // stopping.
        Assert.Equal(0.1f, wing.localPosition.y, 3);
        Engine.Run(0.5f);
        Assert.Equal(0.03f, wing.localPosition.y, 3);
        Engine.Run(0.5f);
        Assert.Equal(0.1f, wing.localPosition.y, 3);
        Assert.NotEqual(-2.46f, dragon.localPosition.y, 2);
    }
}
