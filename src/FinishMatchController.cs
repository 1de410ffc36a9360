/*
 * Builds the end-of-match podium. It clears any model left under each ranking slot, then clones
 * each ranked player's model into the slot at the same index and resets its local transform. First
 * place plays a jump and the rest a stun pose.
 */
using UnityEngine;

public class FinishMatchController : MonoBehaviour
{
    public GameObject[] Model;
    public GameObject[] RankingPosition;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void SetUpRanking()
    {
        foreach(GameObject position in RankingPosition)
        {
            // Only the first Animator found under each slot is destroyed.
            if(position.GetComponentInChildren<Animator>() != null)
            {
                Destroy(position.GetComponentInChildren<Animator>().gameObject);
            }
        }
        Model = GameManager.Instance.getRanking();
        // The ranking needs no more entries than RankingPosition, since each index selects a slot.
        for (int i = 0; i < Model.Length; i++)
        {
            //create new model
            GameObject newModel = Instantiate(Model[i].GetComponent<PlayerController>().model, Vector3.zero, new Quaternion(0, 0, 0, 0));
            newModel.transform.SetParent(RankingPosition[i].transform);
            newModel.transform.localPosition = Vector3.zero;
            newModel.transform.localRotation = new Quaternion(0, 0, 0, 0);
            newModel.transform.localScale = new Vector3(1f,1f,1f);
            if (i == 0)
            {
                newModel.GetComponent<Animator>().SetBool("isJump", true);
            }
            else
            {
                newModel.GetComponent<Animator>().SetBool("isStun", true);
            }
        }
    }
}
