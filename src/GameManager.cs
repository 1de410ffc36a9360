/*
 * Runs a timed match for numberOfPlayer players and keeps their scores. GameStart resets the
 * scores and the clock, then a coroutine shows "Ready" and "GO!!" before it sets the static
 * isGameStart flag, which player scripts check before they take input. While that flag is set,
 * Update advances the clock and calls EndGame once the rounded-up time reaches roundTime. Players
 * report points through the static Instance, and getRanking turns the final scores into player
 * objects ordered from highest score down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject[] players;
    public int[] scores;
    /// <summary>
    /// Static so that other scripts can read it without a reference; UpdateScore drops points while
    /// it is false.
    /// </summary>
    public static bool isGameStart = false;
    public Text timeText;
    public Text[] scoresText;
    public GameObject endGameCamera;
    public static GameManager Instance;
    public GameObject menuCamera;
    public DragonController dragonController;
    public FinishMatchController finishController;
    public Canvas menuCanvas;
    public Canvas inGameCanvas;
    public GameObject playButton;
    public GameObject readyText;

    /// <summary>
    /// Sizes the scores array in GameStart and the loop in getRanking, so scoresText needs at least
    /// this many entries.
    /// </summary>
    public static int numberOfPlayer = 4; // 1 - 4
    public static bool isPause = true;

    public float roundTime = 10f;

    private float gameTime;
    public List<ScoreInfo> scoresInfo;

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGameStart)
        {

            // Ceil makes the check fire during the last second: with roundTime 10, any gameTime
            // above 9 rounds up to 10 and ends the round.
            if (Mathf.Ceil(gameTime) == roundTime)
            {
                isPause = true;
                isGameStart = false;
                EndGame();
            }
            else
            {
                gameTime += Time.deltaTime;
            }

            // Shows whole seconds left: gameTime 0.2 rounds up to 1, so with roundTime 10 the
            // display reads 9.
            timeText.text =  (roundTime - Mathf.Ceil(gameTime)).ToString();
        }
    }

    /// <summary>
    /// Returns the first object in players whose PlayerController or Agent, chosen by its tag,
    /// carries this 1-based number; objects with other tags are skipped, and null comes back when
    /// nothing matches.
    /// </summary>
    public GameObject getPlayer(int playerNumber)
    {
        foreach (GameObject player in players)
        {
            if (player.tag == "Player")
            {
                if (playerNumber == player.GetComponent<PlayerController>().PlayerNumber)
                {
                    return player;
                }
            }
            else if (player.tag == "Agent")
            {
                if (playerNumber == player.GetComponent<Agent>().PlayerNumber)
                {
                    return player;
                }
            }
        }

        return null;
    }

    public void EndGame()
    {
        dragonController.EndGameAnimation();
        dragonController.dragonAnim.SetBool("isAttack", false);
        
    }

    IEnumerator WaitForEndGame()
    {

        yield return new WaitForSeconds(3f);
        
        endGameCamera.SetActive(true);
        finishController.SetUpRanking();
        
    }

    IEnumerator WaitForStartGame()
    {
        yield return new WaitForSeconds(3f);
        dragonController.AngryAnimation();
    }

    IEnumerator WaitForAttacking()
    {
        readyText.SetActive(true);
        readyText.GetComponent<Text>().text = "Ready";
        yield return new WaitForSeconds(2f);
        readyText.GetComponent<Text>().text = "GO!!";
        readyText.GetComponent<AudioSource>().Play();
       
        yield return new WaitForSeconds(0.5f);
        readyText.SetActive(false);
        // Only from here does Update run the clock and do players take input, about 2.5 seconds
        // after GameStart began this sequence.
        isGameStart = true;
    }

    public void GameStart()
    {
        Debug.Log("Game Start...");
        inGameCanvas.enabled = true;
        isPause = false;
        gameTime = 0f;
        timeText.text = roundTime.ToString();
        scoresInfo = new List<ScoreInfo>();
        // scores initial
        scores = new int[numberOfPlayer];
        for (int i = 0; i < scores.Length; i ++)
        {
            scores[i] = 0;
            scoresText[i].text = "0";
        }
        isPause = false;
        

        dragonController.dragonAnim.SetBool("isAttack", true);
     
        StartCoroutine(WaitForAttacking());
    }

    public void UpdateScore(int playerNumber, int point)
    {
        if (!isGameStart) return;
        // Player numbers are 1-based, so player 3 updates scores[2] and scoresText[2].
        scores[playerNumber - 1] += point;
        scoresText[playerNumber - 1].text = scores[playerNumber - 1].ToString();
    }

    public void Rematch()
    {
        endGameCamera.SetActive(false);

        StartCoroutine(WaitForStartGame());
       
        dragonController.dragonAnim.gameObject.transform.localScale = new Vector3(150f, 150f, 150f);
        dragonController.dragonAnim.gameObject.transform.localPosition = new Vector3(0, -2.46f, 15f);

        
    }

    public void PlayClickButton()
    {
        dragonController.AngryAnimation();
        menuCamera.GetComponent<Camera>().depth = -1;
        menuCanvas.enabled = false;
        playButton.GetComponent<Button>().enabled = false;
    }

    //  <0 ให้แทนที่ทีหน้า
    // 0 เป็นที่เดียวกัน
    //>0 ให้แทนที่ทีหลัง
    public int Compare(ScoreInfo a, ScoreInfo b)
    {
        // Puts higher scores first: a score of 5 against 3 returns -1 and places a ahead. Equal
        // scores return 0, and List.Sort is unstable, so tied players may come out in any order.
        if (a.score == b.score)
        {
            return 0;
        }
        else if (a.score < b.score)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Builds one ScoreInfo per player number, sorts them with Compare and maps each back to its
    /// object through getPlayer, so the array runs from the top scorer down and may hold null for a
    /// number with no match.
    /// </summary>
    public GameObject[] getRanking()
    {
        List<GameObject> players = new List<GameObject>();

        // Create scoreInfo
        for (int i = 0; i < numberOfPlayer; i ++)
        {
            scoresInfo.Add(new ScoreInfo { score = scores[i], playerNumber = i + 1 });
        }

        // Sort score
        scoresInfo.Sort(Compare);

        foreach (ScoreInfo scoreInfo in scoresInfo)
        {
            // Get rank
            players.Add(getPlayer(scoreInfo.playerNumber));
        }

        return players.ToArray();
    }
}
