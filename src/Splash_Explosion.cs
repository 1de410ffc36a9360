using UnityEngine;

public class Splash_Explosion : MonoBehaviour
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
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Agent")
        {
            bool isPlayer = other.gameObject.tag == "Player";
            Debug.Log("Enter Splash!!");
            OnSplash(true, isPlayer, other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exit is handled for "Player" and "Agent", as Enter is, so either gets its speed back on
        // leaving.
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Agent")
        {
            bool isPlayer = other.gameObject.tag == "Player";
            Debug.Log("Exit Splash!!");
            OnSplash(false, isPlayer, other);
        }
    }

    public void OnSplash(bool isEnter, bool isPlayer, Collider other)
    {
        if (isPlayer)
        {
            other.gameObject.GetComponent<PlayerController>().OnSticky(isEnter);
            // Stores the splash so the player can detect its destruction and recover speed.
            other.gameObject.GetComponent<PlayerController>().splashExplosion = gameObject;
        }
        else
        {
            other.gameObject.GetComponent<Agent>().OnSticky(isEnter);
            other.gameObject.GetComponent<Agent>().splashExplosion = gameObject;
        }


    }
}
