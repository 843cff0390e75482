using UnityEngine;

public enum ParticleEffectType
{
    UpdateSuccessAni
}

public class ParticalManger : MonoSingleton<ParticalManger>
{
    /// <summary>
    /// The effect views in Resources, by ParticleEffectType.
    /// </summary>
    string[] views = { "p_tank_upgrade_1" };

    /// <summary>
    /// Makes a new copy of the effect's view under parent at the local offset and plays it. The copy is not
    /// pooled: whoever shows it destroys it.
    /// </summary>
    public GameObject PlayParticalNoPool(int type, Transform parent, Vector3 offset)
    {
        GameObject effect = Instantiate(Resources.Load<GameObject>(views[type]));
        effect.transform.SetParent(parent);
        effect.transform.localPosition = offset;
        effect.GetComponent<ParticleSystem>().Play();
        return effect;
    }
}
