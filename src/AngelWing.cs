using UnityEngine;

public class AngelWing : MonoBehaviour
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

    /// <summary>
    /// MoveUp and MoveDown call each other on completion, so the wing bobs between local Y 0.1 and
    /// 0.03 forever. Tilt runs alongside for the same 0.5 s.
    /// </summary>
    public void MoveUp()
    {
        LeanTween.moveLocalY(gameObject, 0.1f, 0.5f).
           setOnComplete(MoveDown);
        LeanTween.rotateZ(gameObject, 15, 0.5f);
    }

    public void MoveDown()
    {
        LeanTween.moveLocalY(gameObject, 0.03f, 0.5f).
            setOnComplete(MoveUp);
        LeanTween.rotateZ(gameObject, -5, 0.5f);
    }
}
