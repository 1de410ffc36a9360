/*
 * Runs the dragon's idle bob and its two cutscenes. MoveUp and MoveDown chain random 0.2–0.4
 * local-Y tweens over 1–2 seconds. AngryAnimation puts the dragon camera at depth 1 and plays the
 * opening, setting isAngry half a second in; after 6.6 seconds it lowers the camera and starts the
 * game. EndGameAnimation plays the ending: smoke and a quick scale-up at one second, isFlyEnd at
 * two, and the end-game camera and ranking at four.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragonController : MonoBehaviour
{
    public Animator dragonCameraAnim;
    public Animator dragonAnim;
    public GameObject par;
    // Start is called before the first frame update
    void Start()
    {
        MoveUp();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void MoveUp()
    {
        //Space
        float space = Random.Range(.2f, .4f);
        float cycle = Random.Range(1f, 2f);

        LeanTween.moveLocalY(dragonAnim.gameObject, dragonAnim.gameObject.transform.localPosition.y + space, cycle).
           setOnComplete(MoveDown);
    }

    public void MoveDown()
    {
        //Space
        float space = Random.Range(.2f, .4f);
        float cycle = Random.Range(1f, 2f);

        LeanTween.moveLocalY(dragonAnim.gameObject, dragonAnim.gameObject.transform.localPosition.y - space, cycle).
           setOnComplete(MoveUp);
    }
    /// <summary>
    /// The coroutines run at the same time, so the 0.5-second angry cue lands inside the 6.6-second
    /// camera wait.
    /// </summary>
    public void AngryAnimation()
    {
        //set camera depth
        dragonCameraAnim.GetComponent<Camera>().depth = 1;

        //wait for camera opening
        StartCoroutine(WaitForCameraOpening(true));
        
        //dragon animation
        dragonCameraAnim.SetBool("Opening", true);

        //wait for angry
        StartCoroutine(WaitForOpening());
    }
    public void EndGameAnimation()
    {
        //set camera depth
        dragonCameraAnim.GetComponent<Camera>().depth = 1;

        //wait for camera opening
        StartCoroutine(WaitForCameraEnding());

        //dragon animation
        dragonCameraAnim.SetBool("Endding", true);

        //wait for fly
        StartCoroutine(WaitForEnding());
    }

    IEnumerator WaitForCameraEnding()
    {
        yield return new WaitForSeconds(4f);
        // Moves the dragon camera from depth 1 back to −2, so cameras with higher depth draw over
        // it again.
        dragonCameraAnim.GetComponent<Camera>().depth = -2;
        dragonCameraAnim.SetBool("Endding", false);

        dragonAnim.SetBool("isFlyEnd", false);
        GameManager.Instance.endGameCamera.SetActive(true);
        GameManager.Instance.finishController.SetUpRanking();
    }

    /// <summary>
    /// The false branch repeats WaitForCameraEnding's finish; AngryAnimation passes true.
    /// </summary>
    IEnumerator WaitForCameraOpening(bool isOpening)
    {
        yield return new WaitForSeconds(6.6f);
        dragonCameraAnim.GetComponent<Camera>().depth = -2;
        dragonCameraAnim.SetBool("Opening", false);

        if (isOpening)
        {
            dragonAnim.SetBool("isAngry", false);
            GameManager.Instance.GameStart();
        }
        else
        {
            dragonAnim.SetBool("isFlyEnd", false);
            GameManager.Instance.endGameCamera.SetActive(true);
            GameManager.Instance.finishController.SetUpRanking();
        }
    }

    IEnumerator WaitForOpening()
    {
        yield return new WaitForSeconds(0.5f);
        dragonAnim.SetBool("isAngry", true);
    }
    IEnumerator WaitForEnding()
    {
        yield return new WaitForSeconds(1f);
        //smoke
        GameObject prefab = Resources.Load<GameObject>("Custom_Smoke");
        GameObject smoke = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        Destroy(smoke, 1);
        // Scale and rise complete in 0.1 seconds, while the one-second smoke is still present.
        LeanTween.scale(dragonAnim.gameObject, new Vector3(75, 75, 75), 0.1f);
        LeanTween.moveLocalY(dragonAnim.gameObject, 2, 0.1f);

        yield return new WaitForSeconds(1f);
        dragonAnim.SetBool("isFlyEnd", true);
    }
}
