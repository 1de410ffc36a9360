/*
 * Explosion trigger that pushes players and agents away from its centre and stuns them. Strength
 * falls linearly from the centre to explosionRadius over a floor of 3.0. The push is added to the
 * body's velocity along getDirection of the away vector plus 0.5 upward. The first entry schedules
 * the sphere collider off 0.1 seconds later, so only objects entering in that window are hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Explosion : MonoBehaviour
{
    float explosionRadius = 2.0f;
    float explosionSpeed = 5.0f;
    IEnumerator BombDelay()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<SphereCollider>().enabled = false;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Agent")
        {
            //determain
            bool isPlayer = other.gameObject.tag == "Player";

            Debug.Log("Trigger Enter!" + other.gameObject.name);
            Vector3 direction = gameObject.transform.position - other.transform.position;
            // Same value as direction.magnitude.
            float magnitude = Mathf.Sqrt(Mathf.Pow(direction.x, 2) + Mathf.Pow(direction.y, 2) + Mathf.Pow(direction.z, 2));
            Debug.Log(other.gameObject.name + " >> " + direction);
            Debug.Log(other.gameObject.name + " >> Redius >> " + magnitude);
            direction *= (-1);
            float multiple;
            //處理redius外會有極端值的問題
            if (magnitude > explosionRadius)
            {
                // Beyond the radius the multiple is zero rather than negative, so force stays at
                // the 3.0 floor.
                multiple = 0;
            }
            else
            {
                // Example: at 0.5 from the centre multiple is 1 − 0.25 = 0.75, giving force 5 ×
                // 0.75 + 3 = 6.75; at the centre it is 8.
                multiple = magnitude / explosionRadius;
                multiple = 1 - multiple ; //公式
            }
            Debug.Log("Multiple >> " + multiple);
            float forceSpeed = (explosionSpeed * multiple) + 3.0f;
            Debug.Log("Explo Force >> " + forceSpeed);
            Vector3 forceDirection = PlayerController.getDirection(direction) + new Vector3(0, 0.5f, 0);
            Debug.Log("Forec Direction >> " + forceDirection);
            other.gameObject.GetComponent<Rigidbody>().velocity += forceDirection * forceSpeed;
            if (isPlayer)
            {
                other.gameObject.GetComponent<PlayerController>().SetStunning(true);
            }
            else
            {
                other.gameObject.GetComponent<Agent>().SetStunning(true);
            }
            StartCoroutine(BombDelay());
        }
    }
    /// <summary>
    /// Returns the sign of axisValue as 1, −1 or 0.
    /// </summary>
    float getDirection(double axisValue)
    {
        Debug.Log("Axis Value = " + axisValue);
        float axisResult = 0;
        if (axisValue > 0)
        {
            axisResult = 1.0f;
        }
        else if (axisValue < 0)
        {
            axisResult = -1.0f;
        }
        Debug.Log("Axis direction = " + axisResult);
        return axisResult;
    }
}
