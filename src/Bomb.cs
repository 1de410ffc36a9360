/*
 * Turns a launched item into a timed bomb. On its first contact with the object named Ground, it
 * sets slowDown and starts a single countdown. After explosionTime seconds, it hides its model and
 * spawns the Custom_GroundExplosion prefab, which is destroyed three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : ItemController
{
    bool hasExplosion = false;
    public float explosionTime = 0.5f;
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Ground")
        {
            slowDown = true;
            if (!hasExplosion)
            {
                hasExplosion = true;
                Debug.Log("Explosion start countdown...");
                StartCoroutine(ExplosionCountDown());
            }
        }
    }
    IEnumerator ExplosionCountDown()
    {
        yield return new WaitForSeconds(explosionTime);
        // Only the model is hidden; the bomb object itself stays.
        model.SetActive(false);
        Debug.Log("Create explosion prefab!!");
        GameObject prefab = Resources.Load<GameObject>("Custom_GroundExplosion");
        GameObject explosionObject = Instantiate(prefab, gameObject.transform.position, prefab.transform.rotation);
        //destory
        Destroy(explosionObject,3f);
    }
}
