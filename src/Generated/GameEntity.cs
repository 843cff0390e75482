// Entitas-generated code of the game, written by hand in the generator's shape: the game entity's component
// accessors, Add (throws when the entity has the component) and Replace (sets it and raises the groups' update).
using L = GameComponentsLookup;

public sealed partial class GameEntity : Entitas.Entity
{
    /// <summary>
    /// One shared instance serves every entity, because the flag component has no fields that could
    /// differ between entities.
    /// </summary>
    static readonly TankComponent tankComponent = new TankComponent();

    /// <summary>
    /// Each getter casts whatever the entity holds at that lookup index. Only these seven
    /// components have getters; the rest are read through GetComponent with their index.
    /// </summary>
    public FirePutDownComponent firePutDown => (FirePutDownComponent)GetComponent(L.FirePutDown);
    public HurtByWhoComponent hurtByWho => (HurtByWhoComponent)GetComponent(L.HurtByWho);
    public IDComponent iD => (IDComponent)GetComponent(L.ID);
    public LevelComponent level => (LevelComponent)GetComponent(L.Level);
    public NoHealthComponent noHealth => (NoHealthComponent)GetComponent(L.NoHealth);
    public PrefabComponent prefab => (PrefabComponent)GetComponent(L.Prefab);
    public TankSkinIDComponent tankSkinID => (TankSkinIDComponent)GetComponent(L.TankSkinID);

    /// <summary>
    /// Tank is kept as a flag: having the component means true.
    /// </summary>
    public bool isTank
    {
        get
        {
            return HasComponent(L.Tank);
        }
        set
        {
            // The comparison makes the setter idempotent. Setting true on a tank entity, or false
            // on a non-tank entity, does nothing, so Add never meets an existing component and
            // Remove never meets a missing one.
            if (value != isTank)
            {
                if (value)
                {
                    AddComponent(L.Tank, tankComponent);
                }
                else
                {
                    // Removing empties the Tank slot, and the shared instance stays in the static
                    // field for the next entity.
                    RemoveComponent(L.Tank);
                }
            }
        }
    }

    /// <summary>
    /// Each method builds a fresh component instance per call rather than editing the stored one,
    /// so the slot always gets a new object. Call Replace, not Add, to change a value that is
    /// already present.
    /// </summary>
    public void AddAttack(float newValue) => AddComponent(L.Attack, new AttackComponent { value = newValue });
    public void ReplaceAttack(float newValue) => ReplaceComponent(L.Attack, new AttackComponent { value = newValue });
    public void AddAttackRange(float newValue) => AddComponent(L.AttackRange, new AttackRangeComponent { value = newValue });
    public void ReplaceAttackRange(float newValue) => ReplaceComponent(L.AttackRange, new AttackRangeComponent { value = newValue });
    public void AddAttenuationCoefficient(float newValue) => AddComponent(L.AttenuationCoefficient, new AttenuationCoefficientComponent { value = newValue });
    public void ReplaceAttenuationCoefficient(float newValue) => ReplaceComponent(L.AttenuationCoefficient, new AttenuationCoefficientComponent { value = newValue });
    public void AddBagCount(int newValue) => AddComponent(L.BagCount, new BagCountComponent { value = newValue });
    public void ReplaceBagCount(int newValue) => ReplaceComponent(L.BagCount, new BagCountComponent { value = newValue });
    public void AddCrit(float newValue) => AddComponent(L.Crit, new CritComponent { value = newValue });
    public void ReplaceCrit(float newValue) => ReplaceComponent(L.Crit, new CritComponent { value = newValue });
    public void AddCurrentBagCount(int newValue) => AddComponent(L.CurrentBagCount, new CurrentBagCountComponent { value = newValue });
    public void ReplaceCurrentBagCount(int newValue) => ReplaceComponent(L.CurrentBagCount, new CurrentBagCountComponent { value = newValue });
    public void AddElastic(bool newValue) => AddComponent(L.Elastic, new ElasticComponent { value = newValue });
    public void ReplaceElastic(bool newValue) => ReplaceComponent(L.Elastic, new ElasticComponent { value = newValue });
    /// <summary>
    /// Exp here is the entity's own component, separate from the player's saved exp in
    /// PlayerInfoSystem.
    /// </summary>
    public void AddExp(int newValue) => AddComponent(L.Exp, new ExpComponent { value = newValue });
    public void ReplaceExp(int newValue) => ReplaceComponent(L.Exp, new ExpComponent { value = newValue });
    /// <summary>
    /// The parameters map one to one onto the component's fields, in the order extra, speed, rate.
    /// </summary>
    public void AddExtraSpeed(float newExtra, float newSpeed, float newRate) => AddComponent(L.ExtraSpeed, new ExtraSpeedComponent { extra = newExtra, speed = newSpeed, rate = newRate });
    public void ReplaceExtraSpeed(float newExtra, float newSpeed, float newRate) => ReplaceComponent(L.ExtraSpeed, new ExtraSpeedComponent { extra = newExtra, speed = newSpeed, rate = newRate });
    public void AddFirePutDown(FirePutDownEnum newPutdown) => AddComponent(L.FirePutDown, new FirePutDownComponent { putdown = newPutdown });
    public void ReplaceFirePutDown(FirePutDownEnum newPutdown) => ReplaceComponent(L.FirePutDown, new FirePutDownComponent { putdown = newPutdown });
    /// <summary>
    /// Health is a float, and the NoHealth component below is a separate bool slot, so changing one
    /// does not touch the other.
    /// </summary>
    public void AddHealth(float newValue) => AddComponent(L.Health, new HealthComponent { value = newValue });
    public void ReplaceHealth(float newValue) => ReplaceComponent(L.Health, new HealthComponent { value = newValue });
    public void AddHurtByWho(int newId) => AddComponent(L.HurtByWho, new HurtByWhoComponent { id = newId });
    public void ReplaceHurtByWho(int newId) => ReplaceComponent(L.HurtByWho, new HurtByWhoComponent { id = newId });
    /// <summary>
    /// The value goes into the capitalised ID field, which the iD getter exposes.
    /// </summary>
    public void AddID(int newID) => AddComponent(L.ID, new IDComponent { ID = newID });
    public void ReplaceID(int newID) => ReplaceComponent(L.ID, new IDComponent { ID = newID });
    public void AddLevel(int newLevel) => AddComponent(L.Level, new LevelComponent { Level = newLevel });
    public void ReplaceLevel(int newLevel) => ReplaceComponent(L.Level, new LevelComponent { Level = newLevel });
    /// <summary>
    /// Takes speed first and extra second, the reverse of the ExtraSpeed methods, so swapped
    /// arguments still compile.
    /// </summary>
    public void AddMoreAttackSpeed(float newSpeed, float newExtra) => AddComponent(L.MoreAttackSpeed, new MoreAttackSpeedComponent { speed = newSpeed, extra = newExtra });
    public void ReplaceMoreAttackSpeed(float newSpeed, float newExtra) => ReplaceComponent(L.MoreAttackSpeed, new MoreAttackSpeedComponent { speed = newSpeed, extra = newExtra });
    public void AddNoHealth(bool newNoHealth) => AddComponent(L.NoHealth, new NoHealthComponent { noHealth = newNoHealth });
    public void ReplaceNoHealth(bool newNoHealth) => ReplaceComponent(L.NoHealth, new NoHealthComponent { noHealth = newNoHealth });
    /// <summary>
    /// The prefab name is stored as given; nothing here checks that a prefab of that name exists.
    /// </summary>
    public void AddPrefab(string newPrefabName) => AddComponent(L.Prefab, new PrefabComponent { prefabName = newPrefabName });
    public void ReplacePrefab(string newPrefabName) => ReplaceComponent(L.Prefab, new PrefabComponent { prefabName = newPrefabName });
    public void AddShellSpeed(float newValue) => AddComponent(L.ShellSpeed, new ShellSpeedComponent { value = newValue });
    public void ReplaceShellSpeed(float newValue) => ReplaceComponent(L.ShellSpeed, new ShellSpeedComponent { value = newValue });
    /// <summary>
    /// ShootRange and AttackRange are separate float slots, at indices 18 and 1.
    /// </summary>
    public void AddShootRange(float newValue) => AddComponent(L.ShootRange, new ShootRangeComponent { value = newValue });
    public void ReplaceShootRange(float newValue) => ReplaceComponent(L.ShootRange, new ShootRangeComponent { value = newValue });
    public void AddTankSkinID(string newTankSkinID) => AddComponent(L.TankSkinID, new TankSkinIDComponent { tankSkinID = newTankSkinID });
    public void ReplaceTankSkinID(string newTankSkinID) => ReplaceComponent(L.TankSkinID, new TankSkinIDComponent { tankSkinID = newTankSkinID });
    /// <summary>
    /// Through and Elastic each hold a single bool in independent slots, so an entity may carry
    /// either, both or neither.
    /// </summary>
    public void AddThrough(bool newValue) => AddComponent(L.Through, new ThroughComponent { value = newValue });
    /// <summary>
    /// Replace builds a new instance even when the value is unchanged.
    /// </summary>
    public void ReplaceThrough(bool newValue) => ReplaceComponent(L.Through, new ThroughComponent { value = newValue });
}
