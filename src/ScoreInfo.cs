/*
 * Plain holder pairing a score with a player number.
 */
using UnityEngine;

public class ScoreInfo
{
    public int score;
    public int playerNumber;
}
