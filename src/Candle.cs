/*
 * Bobs the object forever. MoveUp tweens world Y to a random 0.2–0.6 and MoveDown to a random −0.6
 * to −0.2, each over 2–3 seconds, and each starts the other when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Candle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        MoveUp();
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator WaitForAnimate()
    {
        // Integer Random.Range excludes its maximum, so delayTime is 0 or 1 and the wait before
        // the Move flag is 0.5 or 1 second.
        int delayTime = Random.Range(0, 2);
        Debug.LogWarning((delayTime + 1.0f) / 2.0f);
        yield return new WaitForSeconds((delayTime+1.0f)/2.0f);
        Animator anim = gameObject.GetComponent<Animator>();
        anim.SetBool("Move", true);
    }


    public void MoveUp()
    {
        float height = Random.Range(0.2f, 0.6f);
        float time = Random.Range(2f, 3f);
        LeanTween.moveY(gameObject, height, time).
           setOnComplete(MoveDown);
    }

    public void MoveDown()
    {
        float height = Random.Range(0.2f, 0.6f);
        float time = Random.Range(2f, 3f);
        LeanTween.moveY(gameObject, -height, time).
            setOnComplete(MoveUp);
    }
}
