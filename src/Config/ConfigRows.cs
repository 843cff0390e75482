/*
 * Plain [Serializable] row classes that Unity's serializer fills by matching each public field
 * name to a column key in the data asset, so a renamed field stops receiving its cell. Only
 * TankGameData's arrays hold them. The classes have no methods and no defaults, so every value
 * comes from the asset. Rows without fields still deserialise as one object per row, keeping a
 * table's row count. A class can serve several tables, as TankUpgradeConfig does.
 */
using System;

// The rows of the config tables in TankGameData: every cell is text, parsed where it is read.
// Each row keeps only the cells the game reads; rows the game only passes on have none.

[Serializable] public class AchievementAccLoginDayConfigure { }
[Serializable] public class AchievementGameCountConfigure { }
[Serializable] public class AchievementKillBestCountConfigure { }
[Serializable] public class AchievementKillCountConfigure { }
[Serializable] public class AchievementNameConfigure { }
[Serializable] public class AchievementReciveCoinCountConfigure { }
[Serializable] public class AchievementShootShellCountConfigure { }
[Serializable] public class AchievementUsedSkinCountConfigure { }

[Serializable]
public class AIAreaConfigure
{
    public string area;
}

[Serializable]
public class AIBattleConfigure
{
    public string battle;
}

[Serializable]
public class AIConfigure
{
    public string config;
}

[Serializable]
public class AIDelayedLockTimeConfigure
{
    public string timeNum;
}

[Serializable]
public class AIEscapeConfigure
{
    public string escape;
}

[Serializable]
public class AIFindBlood
{
    public string findBlood;
}

[Serializable]
public class AIFollowAttackConfigure
{
    public string followAttack;
}

[Serializable]
public class AIHurtConfigure
{
    public string hurt;
}

[Serializable]
public class AIInfoConfigure
{
    /// <summary>
    /// Nine cells in one declaration; their order here does not matter because cells are matched by
    /// name, not position.
    /// </summary>
    public string level, bloodPercent, battle, area, followAttack, escape, findBlood, timeNum, hurtNum;
}

[Serializable]
public class AIInitConfigure
{
    public string playerLevel, gameMode, aiConfig;
}

[Serializable] public class AttackConfigure { }

[Serializable]
public class BattleAirdropConfigure
{
    public string num;
}

[Serializable] public class BattleBloodConfigure { }
[Serializable] public class BattleBulletSpeedConfigure { }

[Serializable]
public class BattleConfigure
{
    public string index;
}

[Serializable] public class BattleDistance { }
[Serializable] public class BattleGrassConfigure { }
[Serializable] public class BattleMoreAttackConfigure { }
[Serializable] public class BattlePetrifactionConfigure { }
[Serializable] public class BattleReboundConfigure { }
[Serializable] public class BattleShootRangeConfigure { }
[Serializable] public class BattleThrounghConfigure { }
[Serializable] public class BattleViewConfigure { }

[Serializable]
public class BloodConfigure
{
    /// <summary>
    /// The capitalised Num must match the asset's key as written; a field named num, as in the
    /// PropsModle rows, is a different key.
    /// </summary>
    public string Num;
}

[Serializable]
public class BoxConfig
{
    public string id, coin, gem, exp;
}

[Serializable] public class CameraConfigure { }

[Serializable]
public class ChargeConfigure
{
    public string level;
}

[Serializable]
public class DeathExpConfigure
{
    public string level;
}

[Serializable] public class DemoGiftConfig { }
[Serializable] public class DoubleKillConfig { }

[Serializable]
public class ExpConfigure
{
    public string Num;
}

[Serializable]
public class FreePlayConfigure
{
    public string tankID;
}

[Serializable]
public class GameOverKillBonusConfigure
{
    /// <summary>
    /// Two cells per row, each text. Comparing a kill count with them needs parsing first, since a
    /// string comparison would put "10" before "9".
    /// </summary>
    public string minKill, maxKill;
}

[Serializable] public class GameOverLevelBonusConfigure { }

[Serializable]
public class GiftPackageAnotherDayConfigure
{
    public string Pay;
}

[Serializable]
public class GiftPackageConfigure
{
    public string ID, Value, Tank;
}

[Serializable] public class GiftPackageFirstDayConfigure { }
[Serializable] public class InvincibleConfigure { }

[Serializable]
public class LevelExpConfig
{
    public string level, exp;
}

[Serializable]
public class LevelExpSkillConfig
{
    public string killCount, expCount;
}

[Serializable]
public class LevelRankSkillConfig
{
    public string rank, expCount;
}

[Serializable]
public class LevelRewardConfig
{
    public string levelId, rewardGem, rewardCoin, isAuto, rewardType, rewardValue;
}

[Serializable] public class LevelSkinConfigure { }

[Serializable]
public class LockCDConfigure
{
    public string level;
}

[Serializable]
public class LogicData
{
    /// <summary>
    /// Shares most column names with TankSkinConfigure but is a distinct type, so a change to one
    /// table's columns does not carry over to the other.
    /// </summary>
    public string level, Exp, Health, Attack, MoveSpeed, AttackSpeed, ShootRange, ShellSpeed, BagCount, Crit, AttenuationCoefficient, AttackRange, Through, Elastic;
}

[Serializable]
public class Magnet
{
    public string Num;
}

[Serializable]
public class MapConfigure
{
    public string MapNum, bloodNum, expNum, mExpNum, magnetNum;
}

[Serializable]
public class MExpConfigure
{
    public string Num;
}

[Serializable]
public class MissileConfigure
{
    public string level;
}

[Serializable]
public class NameConfigure
{
    public string RangeName;
}

[Serializable]
public class PropsModleBrambles
{
    public string num;
}

[Serializable]
public class PropsModleGrass
{
    public string num;
}

[Serializable]
public class PropsModleHealth
{
    public string num;
}

[Serializable]
public class PropsModleMine
{
    public string num;
}

[Serializable]
public class PropsModleMoreAttack
{
    public string num;
}

[Serializable]
public class ReLoadConfigure
{
    public string level;
}

[Serializable]
public class RendererTimeConfigure
{
    public string num;
}

[Serializable]
public class ReviveBuffConfigure
{
    public string num;
}

[Serializable]
public class ShellConfigure
{
    public string level;
}

[Serializable]
public class ShieldConfigure
{
    public string level;
}

[Serializable]
public class ShootGunConfigure
{
    public string level;
}

[Serializable]
public class SignAwardConfigure
{
    public string Day;
}

[Serializable]
public class SkillLevelUpCostConfig
{
    public string SkillLevel;
}

[Serializable] public class SpeedConfigure { }

[Serializable]
public class SpeedUpConfigure
{
    public string level;
}

[Serializable] public class SpikeConfigure { }

[Serializable]
public class TankSkinConfigure
{
    public string tankSkinID, Health, Attack, MoveSpeed, AttackSpeed, ShootRange, ShellSpeed, BagCount, Crit, AttenuationCoefficient, AttackRange;
}

[Serializable]
public class TankUpgradeConfig
{
    /// <summary>
    /// One row type for all seven per-tank upgrade tables in TankGameData, so a column added here
    /// appears in every one of them.
    /// </summary>
    public string level, hp, attack, moveSpeed, attackSpeed, shootRange, crit, consumeTime, consumeCoin, reducePercent, offLineReward;
}

[Serializable]
public class TaskConfig
{
    /// <summary>
    /// Three level columns per task id, each read as a separate string.
    /// </summary>
    public string id, level1, level2, level3;
}

[Serializable]
public class TextConfig
{
    public string ID, Content;
}

[Serializable]
public class TipsByOrder
{
    public string num, tip;
}

[Serializable]
public class TipsByRandom
{
    public string tip;
}

[Serializable]
public class TipsTime
{
    public string time;
}

[Serializable]
public class TotalTaskConfig
{
    public string id;
}

[Serializable]
public class UpSkill
{
    public string level;
    /// <summary>
    /// The only array cell: a string[] serialises as a list, so one row can carry any number of
    /// skills, including none.
    /// </summary>
    public string[] skills;
}

[Serializable] public class VolumeConfigure { }

[Serializable]
public class XuliFireConfigure
{
    public string level;
}
