/*
 * A ScriptableObject that Unity fills on load: each public array receives the rows stored under
 * the same field name in the asset, and a field the asset lacks keeps the serializer's default
 * instead of failing. The class only holds data; parsing the text cells is left to readers.
 * GameData is a second ScriptableObject with no members, and the two enums at the end each declare
 * a single member.
 */
using UnityEngine;

/// <summary>
/// The config tables (Resources/GameData): one array of rows per table, filled from the asset.
/// </summary>
public class TankGameData : ScriptableObject
{
    /// <summary>
    /// The leading underscore is part of each key, so renaming any of these fields cuts it off from
    /// the rows already stored in the asset.
    /// </summary>
    public NameConfigure[] _NameConfigure;
    public LogicData[] _LogicData;
    public DeathExpConfigure[] _DeathExpConfigure;
    public MapConfigure[] _MapConfigure;
    public BloodConfigure[] _BloodConfigure;
    public ExpConfigure[] _ExpConfigure;
    public MExpConfigure[] _MExpConfigure;
    public Magnet[] _Magnet;
    /// <summary>
    /// Rows here carry a string[] of skills, the only table whose cells are not all single strings.
    /// </summary>
    public UpSkill[] _UpSkill;
    public MissileConfigure[] _MissileConfigure;
    public ShellConfigure[] _ShellConfigure;
    public ShootGunConfigure[] _ShootGunConfigure;
    public AttackConfigure[] _AttackConfigure;
    public SpeedUpConfigure[] _SpeedUpConfigure;
    public ShieldConfigure[] _ShieldConfigure;
    public XuliFireConfigure[] _XuliFireConfigure;
    public ChargeConfigure[] _ChargeConfigure;
    public CameraConfigure[] _CameraConfigure;
    public VolumeConfigure[] _VolumeConfigure;
    public SpeedConfigure[] _SpeedConfigure;
    public LockCDConfigure[] _LockCDConfigure;
    public ReLoadConfigure[] _ReLoadConfigure;
    public TextConfig[] _TextConfig;
    /// <summary>
    /// Its row type has no fields, so this array carries only a row count, unlike the kill bonus
    /// table below with minKill and maxKill.
    /// </summary>
    public GameOverLevelBonusConfigure[] _GameOverLevelBonusConfigure;
    public GameOverKillBonusConfigure[] _GameOverKillBonusConfigure;
    public AIConfigure[] _AIConfigure;
    public AIInitConfigure[] _AIInitConfigure;
    public AIBattleConfigure[] _AIBattleConfigure;
    public AIInfoConfigure[] _AIInfoConfigure;
    public AIAreaConfigure[] _AIAreaConfigure;
    public AIFollowAttackConfigure[] _AIFollowAttackConfigure;
    public AIEscapeConfigure[] _AIEscapeConfigure;
    public AIFindBlood[] _AIFindBlood;
    public AIDelayedLockTimeConfigure[] _AIDelayedLockTimeConfigure;
    public AIHurtConfigure[] _AIHurtConfigure;
    public SkillLevelUpCostConfig[] _SkillLevelUpCostConfig;
    public InvincibleConfigure[] _InvincibleConfigure;
    public RendererTimeConfigure[] _RendererTimeConfigure;
    /// <summary>
    /// These achievement tables all use field-less row types; only their lengths survive loading.
    /// </summary>
    public AchievementAccLoginDayConfigure[] _AchievementAccLoginDayConfigure;
    public AchievementShootShellCountConfigure[] _AchievementShootShellCountConfigure;
    public AchievementGameCountConfigure[] _AchievementGameCountConfigure;
    public AchievementKillBestCountConfigure[] _AchievementKillBestCountConfigure;
    public AchievementKillCountConfigure[] _AchievementKillCountConfigure;
    public AchievementReciveCoinCountConfigure[] _AchievementReciveCoinCountConfigure;
    public AchievementUsedSkinCountConfigure[] _AchievementUsedSkinCountConfigure;
    public SignAwardConfigure[] _SignAwardConfigure;
    public ReviveBuffConfigure[] _ReviveBuffConfigure;
    public TankSkinConfigure[] _TankSkinConfigure;
    public PropsModleHealth[] _PropsModleHealth;
    public PropsModleBrambles[] _PropsModleBrambles;
    public PropsModleMine[] _PropsModleMine;
    public PropsModleGrass[] _PropsModleGrass;
    public PropsModleMoreAttack[] _PropsModleMoreAttack;
    public GiftPackageConfigure[] _GiftPackageConfigure;
    public GiftPackageFirstDayConfigure[] _GiftPackageFirstDayConfigure;
    public GiftPackageAnotherDayConfigure[] _GiftPackageAnotherDayConfigure;
    public SpikeConfigure[] _SpikeConfigure;
    public TipsByOrder[] _TipsByOrder;
    public TipsByRandom[] _TipsByRandom;
    public TipsTime[] _TipsTime;
    public FreePlayConfigure[] _FreePlayConfigure;
    public BattleConfigure[] _BattleConfigure;
    public BattleDistance[] _BattleDistance;
    public BattleAirdropConfigure[] _BattleAirdropConfigure;
    public BattleThrounghConfigure[] _BattleThrounghConfigure;
    public BattleReboundConfigure[] _BattleReboundConfigure;
    public BattleViewConfigure[] _BattleViewConfigure;
    public BattleShootRangeConfigure[] _BattleShootRangeConfigure;
    public BattleBulletSpeedConfigure[] _BattleBulletSpeedConfigure;
    public BattleGrassConfigure[] _BattleGrassConfigure;
    public BattleBloodConfigure[] _BattleBloodConfigure;
    public BattleMoreAttackConfigure[] _BattleMoreAttackConfigure;
    public BattlePetrifactionConfigure[] _BattlePetrifactionConfigure;
    public AchievementNameConfigure[] _AchievementNameConfigure;
    public LevelSkinConfigure[] _LevelSkinConfigure;
    public LevelRewardConfig[] _LevelRewardConfig;
    public LevelExpSkillConfig[] _LevelExpSkillConfig;
    public LevelRankSkillConfig[] _LevelRankSkillConfig;
    public LevelExpConfig[] _LevelExpConfig;
    public DoubleKillConfig[] _DoubleKillConfig;
    public DemoGiftConfig[] _DemoGiftConfig;
    /// <summary>
    /// Seven fields of one row type, one per tank number 1 to 7. A further tank has no table until
    /// a field and its asset data are added.
    /// </summary>
    public TankUpgradeConfig[] _Tank1UpgradeConfig;
    public TankUpgradeConfig[] _Tank2UpgradeConfig;
    public TankUpgradeConfig[] _Tank3UpgradeConfig;
    public TankUpgradeConfig[] _Tank4UpgradeConfig;
    public TankUpgradeConfig[] _Tank5UpgradeConfig;
    public TankUpgradeConfig[] _Tank6UpgradeConfig;
    public TankUpgradeConfig[] _Tank7UpgradeConfig;
    /// <summary>
    /// These three names end in s, unlike the table fields above; the asset's keys must match them
    /// as spelled.
    /// </summary>
    public TaskConfig[] _TaskConfigs;
    public TotalTaskConfig[] _TotalTaskConfigs;
    public BoxConfig[] _BoxConfigs;
}

/// <summary>
/// The second data asset (Resources/GameDataSet); the game reads none of its members.
/// </summary>
public class GameData : ScriptableObject
{
}

/// <summary>
/// The only member is Tank, with value 0, which is also the default of any field of this type.
/// </summary>
public enum GameObjectTypeEnum
{
    Tank,
}

/// <summary>
/// The only member is PaoDan, with value 0, so an unset field of this type already equals it.
/// </summary>
public enum ShellTypeEnum
{
    PaoDan,
}
