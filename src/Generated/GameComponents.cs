// The game's Entitas components (data of the battle's entities), with the fields the game reads and writes.
using Entitas;

/// <summary>
/// Each component is stored on a GameEntity at the index of the same name in GameComponentsLookup.
/// It is set through that entity's Add and Replace methods.
/// </summary>
public sealed class AttackComponent : IComponent
{
    public float value;
}

public sealed class AttackRangeComponent : IComponent
{
    public float value;
}

public sealed class AttenuationCoefficientComponent : IComponent
{
    public float value;
}

public sealed class BagCountComponent : IComponent
{
    public int value;
}

public sealed class CritComponent : IComponent
{
    public float value;
}

public sealed class CurrentBagCountComponent : IComponent
{
    public int value;
}

public sealed class ElasticComponent : IComponent
{
    public bool value;
}

public sealed class ExpComponent : IComponent
{
    public int value;
}

/// <summary>
/// AddExtraSpeed and ReplaceExtraSpeed set all three fields together, in the order extra, speed,
/// rate.
/// </summary>
public sealed class ExtraSpeedComponent : IComponent
{
    public float extra;
    public float speed;
    public float rate;
}

public sealed class FirePutDownComponent : IComponent
{
    public FirePutDownEnum putdown;
}

public sealed class HealthComponent : IComponent
{
    public float value;
}

public sealed class HurtByWhoComponent : IComponent
{
    public int id;
}

public sealed class IDComponent : IComponent
{
    public int ID;
}

public sealed class LevelComponent : IComponent
{
    public int Level;
}

/// <summary>
/// Its Add and Replace methods take speed before extra, the reverse of ExtraSpeedComponent's order.
/// </summary>
public sealed class MoreAttackSpeedComponent : IComponent
{
    public float speed;
    public float extra;
}

public sealed class NoHealthComponent : IComponent
{
    public bool noHealth;
}

public sealed class PrefabComponent : IComponent
{
    public string prefabName;
}

public sealed class ShellSpeedComponent : IComponent
{
    public float value;
}

public sealed class ShootRangeComponent : IComponent
{
    public float value;
}

/// <summary>
/// Has no fields: an entity either has it or not. It is read and set through GameEntity.isTank,
/// which shares one instance across entities.
/// </summary>
public sealed class TankComponent : IComponent
{
}

/// <summary>
/// Holds the skin id as text, while GlobalPersistanceData parses the same config field to an int
/// for its tank keys.
/// </summary>
public sealed class TankSkinIDComponent : IComponent
{
    public string tankSkinID;
}

public sealed class ThroughComponent : IComponent
{
    public bool value;
}
