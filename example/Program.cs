using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays two rounds in the arena, as the host's frame loop would: clicks Play, drives players 1
/// and 2 with a scripted input, prints what the screen shows once a second, then the podium, then
/// clicks Rematch.
/// </summary>
public static class Program
{
    /// <summary>
    /// Unit steps as (x, z): right, forward, left, back.
    /// </summary>
    static readonly float[,] walks = { { 1, 0 }, { 0, 1 }, { -1, 0 }, { 0, -1 } };

    public static void Main()
    {
        Arena arena = Arena.Build(7);
        for (int round = 1; round <= 2; round++)
        {
            Console.WriteLine("Round " + round);
            Engine.Click(round == 1 ? arena.playButton : arena.rematchButton);
            GameManager gameManager = arena.gameManager;
            // The round stops when the end camera turns on, or after 59 seconds at most.
            for (int second = 1; !gameManager.endGameCamera.activeSelf && second < 60; second++)
            {
                // Each direction holds for two seconds, and the cycle repeats every eight: second
                // 1 gives 0, seconds 2 and 3 give 1, seconds 8 and 9 give 0 again.
                int walk = second / 2 % 4;
                Input.SetAxis("Horizontal", walks[walk, 0]);
                Input.SetAxis("Vertical", walks[walk, 1]);
                // Player 2 walks the same path turned a quarter: its input is (-z, x) of player
                // 1's.
                Input.SetAxis("Horizontal2", -walks[walk, 1]);
                Input.SetAxis("Vertical2", walks[walk, 0]);
                if (second % 3 == 0)
                {
                    Input.PressButton("Jump");
                    Input.PressButton("Jump2");
                }
                Engine.Run(1f);
                string ready = gameManager.readyText.activeSelf ? gameManager.readyText.GetComponent<Text>().text : "";
                string[] scores = Array.ConvertAll(gameManager.scoresText, text => text.text);
                Console.WriteLine("{0,3}s {1,-5} time {2,-3} scores {3}", second, ready, gameManager.timeText.text, string.Join(" ", scores));
            }
            Engine.Step();
            for (int place = 0; place < 4; place++)
            {
                Animator model = arena.finishController.RankingPosition[place].GetComponentInChildren<Animator>();
                string pose = model.GetBool("isJump") ? "jumping" : model.GetBool("isStun") ? "stunned" : "standing";
                Console.WriteLine("Podium place {0}: {1}, {2}", place + 1, model.gameObject.name, pose);
            }
        }
    }
}
