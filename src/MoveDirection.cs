/*
 * Nine movement directions: the eight compass moves numbered 1 to 8, and Stay as 0.
 */
using UnityEngine;

enum MoveDirection
{
    Right = 1,
    Left = 2,
    Up = 3,
    Down = 4,
    UpRight = 5,
    UpLeft = 6,
    DownRight = 7,
    DownLeft = 8,
    Stay = 0
}
