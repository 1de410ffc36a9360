/*
 * An item that, on its first collision, hides its model and spawns a splash effect that is
 * destroyed after five seconds; every collision also switches on the inherited slowdown.
 */
using UnityEngine;

public class Splash : ItemController
{
    private bool hasExplosion = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnCollisionEnter(Collision other)
    {
        slowDown = true;
        if (!hasExplosion)
        {
            hasExplosion = true;
            Debug.Log("Splash Explosion start ...");
            OnSplashing();
        }
        
    }

    public void OnSplashing()
    {
        model.SetActive(false);

        GameObject effectObj = Resources.Load<GameObject>("Custom_Splash");
        // Takes the item's X and Z but a fixed height of 0.15 rather than the item's own height.
        Vector3 position = new Vector3(gameObject.transform.position.x, 0.15f, gameObject.transform.position.z);
        GameObject effect
            = Instantiate(effectObj, position, effectObj.transform.rotation);
        Destroy(effect, 5f);
    }
}
