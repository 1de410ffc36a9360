using UnityEngine;

public class DeadZone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        // The tag decides which component receives ReBorn. Other objects entering the zone are
        // ignored.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Agent")
        {
            Debug.Log("ReBorn!!");
            bool isPlayerController = other.gameObject.tag == "Player";
            if (isPlayerController)
            {
                other.gameObject.GetComponent<PlayerController>().ReBorn();
            }
            else
            {
                other.gameObject.GetComponent<Agent>().ReBorn();
            }
        }
    }
}
