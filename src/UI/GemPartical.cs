using UnityEngine;

/// <summary>
/// The burst of gems when gems are bought. Play shows it; the buyer then starts its particle (child 0).
/// </summary>
public class GemPartical : MonoBehaviour
{
    public void Play()
    {
        gameObject.SetActive(true);
    }
}
