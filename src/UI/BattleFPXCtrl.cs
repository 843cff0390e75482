using UnityEngine;

/// <summary>
/// The top-rank effect (view BattleNo1) shown before the results: one child per rank from 1, shown for holdOnTime
/// seconds, then the effect is gone.
/// </summary>
public class BattleFPXCtrl : MonoBehaviour
{
    public float holdOnTime = 2f;

    public void init(int rank)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == rank - 1);
        }
        Invoke("Close", holdOnTime);
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
