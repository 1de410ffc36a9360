using UnityEngine;

public class Cloud : MonoBehaviour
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

    public void MoveUp()
    {
        //Space
        float space = Random.Range(.5f, 1.5f);
        float cycle = Random.Range(2f, 3f);

        // Each leg is relative to the current X with a fresh random distance, so the cloud does
        // not return to its start and can drift over time.
        LeanTween.moveX(gameObject, gameObject.transform.position.x + space, cycle).
           setOnComplete(MoveDown);
    }

    public void MoveDown()
    {
        //Space
        float space = Random.Range(.5f, 1.5f);
        float cycle = Random.Range(2f, 3f);

        LeanTween.moveX(gameObject, gameObject.transform.position.x - space, cycle).
            setOnComplete(MoveUp);
    }
}
