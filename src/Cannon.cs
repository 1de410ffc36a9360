/*
 * Fires random items while the game runs. Update counts delayTime down, and at zero FireBomb
 * spawns an item chosen by weighted random, aims it within ±25 degrees of the cannon's yaw and
 * launches it. The next delay is then 0.2–0.7 seconds.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
    public Rigidbody[] items;
    public float delayTime;
    public float[] probability;

    /// <summary>
    /// Weighted pick: rnd is uniform in [0, total) and each weight is subtracted until rnd falls
    /// under one. Example weights {1, 3}: total 4, rnd 2.5 is not under 1, becomes 1.5, which is
    /// under 3, so index 1. Falls back to the last index.
    /// </summary>
    int getProbRandomIndex(float[] probs)
    {
        float all_value = 0;

        foreach (float value in probs)
        {
            all_value += value;
        }

        float rnd = Random.value * all_value;

        for (int i = 0; i < probs.Length; i++)
        {
            if (rnd < probs[i])
            {
                return i;
            }
            else
            {
                rnd -= probs[i];
            }
        }

        return (probs.Length - 1);
    }


    void FireBomb()
    {
        Quaternion direction = transform.rotation;
        //target position
        float newDirY = Random.Range(direction.eulerAngles.y - 25f, direction.eulerAngles.y + 25f);
        direction.eulerAngles = new Vector3(direction.eulerAngles.x, newDirY, direction.eulerAngles.z);
        int itemIndex = getProbRandomIndex(probability);

        Rigidbody newItem = Instantiate(items[itemIndex], transform.position, direction);
        newItem.gameObject.SetActive(true);
        newItem.useGravity = true;
        // Every spawned item is destroyed ten seconds after launch.
        Destroy(newItem.gameObject, 10.0f);

        float jumpForce = Random.Range(450f, 700f);
        newItem.GetComponent<ItemController>().JumpForward(jumpForce);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!GameManager.isGameStart)
        {
            return;
        }
        if (delayTime <= 0.0f)
        {
            FireBomb();
            delayTime = Random.Range(0.2f, 0.7f);
        }
        else
        {
            delayTime -= Time.deltaTime;
        }
    }
}
