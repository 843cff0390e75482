using UnityEngine;

/// <summary>
/// The tip on the results screen after a level-up: the partnership offer at level 2, the ask for a review at level 3.
/// </summary>
public class GameOverTip : MonoBehaviour
{
    public GameObject cooperationTip;
    public GameObject commentTip;

    public void Show2()
    {
        cooperationTip.SetActive(true);
        commentTip.SetActive(false);
    }

    public void Show3()
    {
        cooperationTip.SetActive(false);
        commentTip.SetActive(true);
    }
}
