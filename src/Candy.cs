/*
 * Candy item that picks one of four looks at start and tracks ground contact. onGround is true
 * while it touches the object named Ground and false after it leaves, and the agent's targeting
 * reads this flag.
 */
using UnityEngine;

public class Candy : ItemController
{
    public Color[] haloColors;
    public Material[] candayMaterials;

    // Start is called before the first frame update
    void Start()
    {
        // The integer range gives 0–3, so both arrays need at least four entries with matching
        // indices.
        int random = Random.Range(0, 4);
        gameObject.GetComponentInChildren<MeshRenderer>().material = candayMaterials[random];
        gameObject.GetComponentInChildren<Light>().color = haloColors[random];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.name == "Ground")
        {
            Debug.Log("Candy!!!");
            slowDown = true;
            onGround = true;
        }
    }
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.name == "Ground")
        {
            Debug.Log("Candy Falling!!!");
            slowDown = true;
            onGround = false;
        }
    }
}
