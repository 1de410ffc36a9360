using UnityEngine;

public class Stun : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // One full spin about Y over 2 seconds at spawn.
        LeanTween.rotateAround(gameObject, Vector3.up, 360, 2f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
