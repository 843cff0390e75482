/*
 * Serves as a static lookup layer over two configuration assets loaded lazily from Resources,
 * alongside a few static player fields. Most methods scan one TankGameData array for a row whose
 * string key matches, and int overloads only convert the number with ToString first. Single-row
 * tables are read from their final element. Map and AI lookups take two steps: a map or AI-info
 * row supplies a key that is then matched in a second table. addTankEntityBasicData combines
 * level, skin, upgrade and AI rows into a new entity's starting stats. Some methods read the
 * _gameData field instead of the gameData property, so an earlier property access must already
 * have loaded the asset.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class MyInfoData
{
	/// <summary>
	/// Identifies the local player's entity. addTankEntityBasicData applies tank upgrade bonuses
	/// only to the entity whose iD.ID equals this value.
	/// </summary>
	public static int ID = 1;

	public static float Health = 100f;

	public static string tankName = "Tank";

	public static GameObjectTypeEnum type = GameObjectTypeEnum.Tank;

	public static ShellTypeEnum shelltype = ShellTypeEnum.PaoDan;

	/// <summary>
	/// Holds every name that getNameConfigure has already handed out, so the same name is not
	/// returned twice. Nothing in this class clears it.
	/// </summary>
	public static List<string> nameList = new List<string>();

	public static int num;

	/// <summary>
	/// Backing field for gameData. It stays null until the property is read for the first time.
	/// Methods that use it directly, such as getGameOverKillBonusConfigure or the prop and tip
	/// lookups, throw a NullReferenceException if nothing has loaded it yet.
	/// </summary>
	private static TankGameData _gameData;

	private static GameData _gameDataSet;

	/// <summary>
	/// Loads the TankGameData asset named GameData on first access and caches it. If the load
	/// returns null, the next access tries again.
	/// </summary>
	public static TankGameData gameData
	{
		get
		{
			if (_gameData == null)
			{
				_gameData = Resources.Load<TankGameData>("GameData");
			}
			return _gameData;
		}
	}

	/// <summary>
	/// Loads and caches the GameData asset in the same lazy way. It is independent of gameData.
	/// </summary>
	public static GameData gameDataSet
	{
		get
		{
			if (_gameDataSet == null)
			{
				_gameDataSet = Resources.Load<GameData>("GameDataSet");
			}
			return _gameDataSet;
		}
	}

	/// <summary>
	/// Rewrites the in-memory name table once the asset is available. Any RangeName that contains
	/// the marker substring has every occurrence replaced. Because the asset is cached, later
	/// getNameConfigure calls see the rewritten names.
	/// </summary>
	public static void Init()
	{
		if (gameData != null)
		{
			Debug.Log("读取数据");
			for (int i = 0; i < gameData._NameConfigure.Length; i++)
			{
				if (gameData._NameConfigure[i].RangeName.Contains("tankr"))
				{
					gameData._NameConfigure[i].RangeName = gameData._NameConfigure[i].RangeName.Replace("tankr", "坦克");
				}
			}
		}
	}

	/// <summary>
	/// Gives a freshly created entity its starting stats. Most stats are the level row value times
	/// the skin row value times an upgrade rate. For example, a level Health of 100, a skin Health
	/// of 1.5 and an upgrade hp of 20 give a healthRate of 1.2, so 100 * 1.5 * 1.2 = 180. When
	/// aiLevel is set, that product is also multiplied by the AI row's bloodPercent.
	/// </summary>
	public static void addTankEntityBasicData(GameEntity entity, int level, string aiLevel)
	{
		LogicData levelData = getLevelData(level);
		// getTankSkinConfigure never returns null, because an unknown skin ID falls back to a row
		// of neutral multipliers. The skin fields can therefore be parsed below without a null
		// check.
		TankSkinConfigure tankSkinConfigure = getTankSkinConfigure(entity.tankSkinID.tankSkinID);
		// The skin ID string must be an integer here, or int.Parse throws before any stat is
		// added.
		TankUpgradeConfig tankUpgradeConfig = Singleton<TankUpgradeManager>.Instance.GetTankUpgradeConfig(int.Parse(entity.tankSkinID.tankSkinID));
		// Every rate starts at 1 so that, without an upgrade, the products below keep the plain
		// level-times-skin value.
		float healthRate = 1f;
		float attackRate = 1f;
		float moveSpeedRate = 1f;
		float attackSpeedRate = 1f;
		float shootRangeRate = 1f;
		float critRate = 1f;
		// Upgrade percentages apply only to the local player's entity and only when an upgrade row
		// exists. Each field is a percentage string, so "15" adds 0.15 to its rate.
		if (entity.iD.ID == ID && tankUpgradeConfig != null)
		{
			// Parsing with the invariant culture keeps "1.5" readable on devices whose locale uses
			// a comma as the decimal separator.
			healthRate += float.Parse(tankUpgradeConfig.hp, CultureInfo.InvariantCulture) / 100f;
			attackRate += float.Parse(tankUpgradeConfig.attack, CultureInfo.InvariantCulture) / 100f;
			moveSpeedRate += float.Parse(tankUpgradeConfig.moveSpeed, CultureInfo.InvariantCulture) / 100f;
			attackSpeedRate += float.Parse(tankUpgradeConfig.attackSpeed, CultureInfo.InvariantCulture) / 100f;
			shootRangeRate += float.Parse(tankUpgradeConfig.shootRange, CultureInfo.InvariantCulture) / 100f;
			critRate += float.Parse(tankUpgradeConfig.crit, CultureInfo.InvariantCulture) / 100f;
		}
		// An unknown level leaves the entity without any of these components, since every Add
		// below is skipped.
		if (levelData != null)
		{
			// The stored level is one higher than the level used to look up the row. Level row 0,
			// for example, gives the entity level 1.
			entity.AddLevel(level + 1);
			entity.ReplaceLevel(level + 1);
			entity.AddExp(int.Parse(levelData.Exp));
			if (!string.IsNullOrEmpty(aiLevel))
			{
				// getAIInfoConfigure must find a row for aiLevel, or reading bloodPercent throws.
				entity.AddHealth(float.Parse(getAIInfoConfigure(aiLevel).bloodPercent, CultureInfo.InvariantCulture) * float.Parse(levelData.Health, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.Health, CultureInfo.InvariantCulture) * healthRate);
			}
			else
			{
				entity.AddHealth(float.Parse(levelData.Health, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.Health, CultureInfo.InvariantCulture) * healthRate);
			}
			entity.AddAttack(float.Parse(levelData.Attack, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.Attack, CultureInfo.InvariantCulture) * attackRate);
			// Only the second argument carries the computed speed. The first is fixed at 0 and the
			// third at 1.
			entity.ReplaceExtraSpeed(0f, float.Parse(levelData.MoveSpeed, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.MoveSpeed, CultureInfo.InvariantCulture) * moveSpeedRate, 1f);
			entity.ReplaceMoreAttackSpeed(float.Parse(levelData.AttackSpeed, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.AttackSpeed, CultureInfo.InvariantCulture) * attackSpeedRate, 0f);
			entity.AddShootRange(float.Parse(levelData.ShootRange, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.ShootRange, CultureInfo.InvariantCulture) * shootRangeRate);
			// Shell speed, attenuation and attack range use the level and skin product alone, with
			// no upgrade rate.
			entity.AddShellSpeed(float.Parse(levelData.ShellSpeed, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.ShellSpeed, CultureInfo.InvariantCulture));
			// Bag capacity is the sum of the level and skin values, not their product. The current
			// count starts full at the same sum.
			entity.AddBagCount(int.Parse(levelData.BagCount) + int.Parse(tankSkinConfigure.BagCount));
			entity.AddCurrentBagCount(int.Parse(levelData.BagCount) + int.Parse(tankSkinConfigure.BagCount));
			entity.AddCrit(float.Parse(levelData.Crit, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.Crit, CultureInfo.InvariantCulture) * critRate);
			entity.AddAttenuationCoefficient(float.Parse(levelData.AttenuationCoefficient, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.AttenuationCoefficient, CultureInfo.InvariantCulture));
			entity.AddAttackRange(float.Parse(levelData.AttackRange, CultureInfo.InvariantCulture) * float.Parse(tankSkinConfigure.AttackRange, CultureInfo.InvariantCulture));
			// Through and Elastic come only from the level row and must parse as "True" or "False"
			// in any case, or bool.Parse throws.
			entity.AddThrough(bool.Parse(levelData.Through));
			entity.AddElastic(bool.Parse(levelData.Elastic));
		}
	}

	/// <summary>
	/// Returns the first LogicData row whose level field parses to the given number. It returns
	/// null if the asset is missing or no row matches. A non-numeric level field throws
	/// FormatException during the scan.
	/// </summary>
	public static LogicData getLevelData(int level)
	{
		if (gameData != null)
		{
			for (int i = 0; i < gameData._LogicData.Length; i++)
			{
				if (int.Parse(gameData._LogicData[i].level) == level)
				{
					return gameData._LogicData[i];
				}
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Finds the first death-experience row whose level string equals the argument exactly, using
	/// ordinal comparison. It returns null when nothing matches or the asset is missing.
	/// </summary>
	public static DeathExpConfigure getDeathExpConfigure(string level)
	{
		DeathExpConfigure result = null;
		if (gameData != null)
		{
			for (int i = 0; i < gameData._DeathExpConfigure.Length; i++)
			{
				if (gameData._DeathExpConfigure[i].level == level)
				{
					result = gameData._DeathExpConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static DeathExpConfigure getDeathExpConfigure(int level)
	{
		return getDeathExpConfigure(level.ToString());
	}

	/// <summary>
	/// Returns the first map row whose MapNum equals num. The other map-based lookups below all
	/// rely on this one.
	/// </summary>
	public static MapConfigure getMapConfigure(string num)
	{
		MapConfigure result = null;
		if (gameData._MapConfigure.Length != 0)
		{
			for (int i = 0; i < gameData._MapConfigure.Length; i++)
			{
				if (num == gameData._MapConfigure[i].MapNum)
				{
					result = gameData._MapConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Two-step lookup. The map row for num supplies bloodNum, which is then matched against
	/// BloodConfigure.Num. A missing map row or an empty bloodNum gives null without scanning.
	/// </summary>
	public static BloodConfigure getBloodConfigure(string num)
	{
		BloodConfigure result = null;
		string bloodNum = ((getMapConfigure(num) == null) ? string.Empty : getMapConfigure(num).bloodNum);
		if (gameData._BloodConfigure.Length != 0 && !string.IsNullOrEmpty(bloodNum))
		{
			for (int i = 0; i < gameData._BloodConfigure.Length; i++)
			{
				if (bloodNum == gameData._BloodConfigure[i].Num)
				{
					result = gameData._BloodConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same two-step pattern as getBloodConfigure, using the map row's expNum against the
	/// ExpConfigure table.
	/// </summary>
	public static ExpConfigure getExpConfigure(string num)
	{
		ExpConfigure result = null;
		string expNum = ((getMapConfigure(num) == null) ? string.Empty : getMapConfigure(num).expNum);
		if (gameData._ExpConfigure.Length != 0 && !string.IsNullOrEmpty(expNum))
		{
			for (int i = 0; i < gameData._ExpConfigure.Length; i++)
			{
				if (expNum == gameData._ExpConfigure[i].Num)
				{
					result = gameData._ExpConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same two-step pattern, using the map row's mExpNum against MExpConfigure.
	/// </summary>
	public static MExpConfigure getMExpConfigure(string num)
	{
		MExpConfigure result = null;
		string mExpNum = ((getMapConfigure(num) == null) ? string.Empty : getMapConfigure(num).mExpNum);
		if (gameData._MExpConfigure.Length != 0 && !string.IsNullOrEmpty(mExpNum))
		{
			for (int i = 0; i < gameData._MExpConfigure.Length; i++)
			{
				if (mExpNum == gameData._MExpConfigure[i].Num)
				{
					result = gameData._MExpConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same two-step pattern, using the map row's magnetNum against the Magnet table.
	/// </summary>
	public static Magnet getMagnetConfigure(string num)
	{
		Magnet result = null;
		string magnetNum = ((getMapConfigure(num) == null) ? string.Empty : getMapConfigure(num).magnetNum);
		if (gameData._Magnet.Length != 0 && !string.IsNullOrEmpty(magnetNum))
		{
			for (int i = 0; i < gameData._Magnet.Length; i++)
			{
				if (magnetNum == gameData._Magnet[i].Num)
				{
					result = gameData._Magnet[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Copies the skill list of the first UpSkill row for this level, then trims it to four at
	/// random. For example, six skills lose two randomly chosen entries. A list of four or fewer is
	/// returned whole, and an unknown level gives an empty list.
	/// </summary>
	public static List<string> getRandomSkill(string level)
	{
		List<string> list = new List<string>();
		if (gameData._UpSkill.Length > 0)
		{
			for (int i = 0; i < gameData._UpSkill.Length; i++)
			{
				if (level == gameData._UpSkill[i].level)
				{
					list.AddRange(gameData._UpSkill[i].skills);
					break;
				}
			}
			if (list.Count >= 4)
			{
				while (list.Count > 4)
				{
					// The integer Range excludes its upper bound, so any element may be picked.
					int index = UnityEngine.Random.Range(0, list.Count);
					// Remove deletes the first element equal to the picked value. With duplicate
					// names it may delete an earlier copy, but the count still drops by one on
					// each pass, so the loop ends.
					list.Remove(list[index]);
				}
			}
		}
		return list;
	}

	public static List<string> getRandomSkill(int level)
	{
		return getRandomSkill(level.ToString());
	}

	/// <summary>
	/// Returns the first missile row for the level, or null. Like the skill lookups below, it reads
	/// gameData without a null check, so a missing asset throws.
	/// </summary>
	public static MissileConfigure getMissileConfigure(string level)
	{
		MissileConfigure result = null;
		for (int i = 0; i < gameData._MissileConfigure.Length; i++)
		{
			if (gameData._MissileConfigure[i].level == level)
			{
				result = gameData._MissileConfigure[i];
				break;
			}
		}
		return result;
	}

	public static MissileConfigure getMissileConfigure(int level)
	{
		return getMissileConfigure(level.ToString());
	}

	/// <summary>
	/// First shell row whose level matches, or null.
	/// </summary>
	public static ShellConfigure getShellConfigure(string level)
	{
		ShellConfigure result = null;
		for (int i = 0; i < gameData._ShellConfigure.Length; i++)
		{
			if (gameData._ShellConfigure[i].level == level)
			{
				result = gameData._ShellConfigure[i];
				break;
			}
		}
		return result;
	}

	public static ShellConfigure getShellConfigure(int level)
	{
		return getShellConfigure(level.ToString());
	}

	/// <summary>
	/// First shotgun row whose level matches, or null.
	/// </summary>
	public static ShootGunConfigure getShootGunConfigure(string level)
	{
		ShootGunConfigure result = null;
		for (int i = 0; i < gameData._ShootGunConfigure.Length; i++)
		{
			if (level == gameData._ShootGunConfigure[i].level)
			{
				result = gameData._ShootGunConfigure[i];
				break;
			}
		}
		return result;
	}

	public static ShootGunConfigure getShootGunConfigure(int level)
	{
		return getShootGunConfigure(level.ToString());
	}

	/// <summary>
	/// Single-row table: returns the final entry. An empty array throws IndexOutOfRangeException.
	/// </summary>
	public static AttackConfigure getAttackConfigure()
	{
		return gameData._AttackConfigure[gameData._AttackConfigure.Length - 1];
	}

	/// <summary>
	/// First speed-up row whose level matches, or null.
	/// </summary>
	public static SpeedUpConfigure getSpeedUpConfigure(string level)
	{
		SpeedUpConfigure result = null;
		for (int i = 0; i < gameData._SpeedUpConfigure.Length; i++)
		{
			if (level == gameData._SpeedUpConfigure[i].level)
			{
				result = gameData._SpeedUpConfigure[i];
				break;
			}
		}
		return result;
	}

	public static SpeedUpConfigure getSpeedUpConfigure(int level)
	{
		return getSpeedUpConfigure(level.ToString());
	}

	/// <summary>
	/// First shield row whose level matches, or null.
	/// </summary>
	public static ShieldConfigure getShieldConfigure(string level)
	{
		ShieldConfigure result = null;
		for (int i = 0; i < gameData._ShieldConfigure.Length; i++)
		{
			if (level == gameData._ShieldConfigure[i].level)
			{
				result = gameData._ShieldConfigure[i];
				break;
			}
		}
		return result;
	}

	public static ShieldConfigure getShieldConfigure(int level)
	{
		return getShieldConfigure(level.ToString());
	}

	/// <summary>
	/// First row of the XuliFire table whose level matches, or null.
	/// </summary>
	public static XuliFireConfigure getXuliFireConfigure(string level)
	{
		XuliFireConfigure result = null;
		for (int i = 0; i < gameData._XuliFireConfigure.Length; i++)
		{
			if (level == gameData._XuliFireConfigure[i].level)
			{
				result = gameData._XuliFireConfigure[i];
				break;
			}
		}
		return result;
	}

	public static XuliFireConfigure getXuliFireConfigure(int level)
	{
		return getXuliFireConfigure(level.ToString());
	}

	/// <summary>
	/// First charge row whose level matches, or null.
	/// </summary>
	public static ChargeConfigure getChargeConfigure(string level)
	{
		ChargeConfigure result = null;
		for (int i = 0; i < gameData._ChargeConfigure.Length; i++)
		{
			if (level == gameData._ChargeConfigure[i].level)
			{
				result = gameData._ChargeConfigure[i];
				break;
			}
		}
		return result;
	}

	public static ChargeConfigure getChargeConfigure(int level)
	{
		return getChargeConfigure(level.ToString());
	}

	/// <summary>
	/// Returns the final camera row, or null if the asset is missing.
	/// </summary>
	public static CameraConfigure getCameraConfigure()
	{
		if (gameData != null)
		{
			return gameData._CameraConfigure[gameData._CameraConfigure.Length - 1];
		}
		return null;
	}

	public static VolumeConfigure getVolumeConfigure()
	{
		if (gameData != null)
		{
			return gameData._VolumeConfigure[gameData._VolumeConfigure.Length - 1];
		}
		return null;
	}

	public static SpeedConfigure getSpeedConfigure()
	{
		if (gameData != null)
		{
			return gameData._SpeedConfigure[gameData._SpeedConfigure.Length - 1];
		}
		return null;
	}

	/// <summary>
	/// First lock-cooldown row for the level. With no argument, it looks up the string level "1".
	/// </summary>
	public static LockCDConfigure getLockCDConfigure(string level = "1")
	{
		LockCDConfigure result = null;
		for (int i = 0; i < gameData._LockCDConfigure.Length; i++)
		{
			if (level == gameData._LockCDConfigure[i].level)
			{
				result = gameData._LockCDConfigure[i];
				break;
			}
		}
		return result;
	}

	public static LockCDConfigure getLockCDConfigure(int level = 1)
	{
		return getLockCDConfigure(level.ToString());
	}

	/// <summary>
	/// First reload row for the level, with the same default of "1".
	/// </summary>
	public static ReLoadConfigure getReLoadConfigure(string level = "1")
	{
		ReLoadConfigure result = null;
		for (int i = 0; i < gameData._ReLoadConfigure.Length; i++)
		{
			if (level == gameData._ReLoadConfigure[i].level)
			{
				result = gameData._ReLoadConfigure[i];
				break;
			}
		}
		return result;
	}

	public static ReLoadConfigure getReLoadConfigure(int level = 1)
	{
		return getReLoadConfigure(level.ToString());
	}

	/// <summary>
	/// First text row whose ID matches, or null.
	/// </summary>
	public static TextConfig getTextConfigure(string id = "1")
	{
		TextConfig result = null;
		for (int i = 0; i < gameData._TextConfig.Length; i++)
		{
			if (id == gameData._TextConfig[i].ID)
			{
				result = gameData._TextConfig[i];
				break;
			}
		}
		return result;
	}

	public static TextConfig getTextConfigure(int id = 1)
	{
		return getTextConfigure(id.ToString());
	}

	/// <summary>
	/// Returns the final level-bonus row, or null if the asset is missing.
	/// </summary>
	public static GameOverLevelBonusConfigure getGameOverLevelBonusConfigure()
	{
		if (gameData != null)
		{
			return gameData._GameOverLevelBonusConfigure[gameData._GameOverLevelBonusConfigure.Length - 1];
		}
		return null;
	}

	/// <summary>
	/// Picks the kill-bonus band containing kill, with inclusive bounds. A bounded row returns as
	/// soon as it matches. An open-ended row, whose maxKill is "max" or empty, is remembered but
	/// the scan continues, so a later matching row replaces it. With bands 0-10, 11-20 and 21-max,
	/// a kill of 25 selects the third row, and a kill of 5 selects the first.
	/// </summary>
	public static GameOverKillBonusConfigure getGameOverKillBonusConfigure(int kill)
	{
		GameOverKillBonusConfigure result = null;
		for (int i = 0; i < _gameData._GameOverKillBonusConfigure.Length; i++)
		{
			if (kill >= int.Parse(_gameData._GameOverKillBonusConfigure[i].minKill))
			{
				if (_gameData._GameOverKillBonusConfigure[i].maxKill != "max" && !string.IsNullOrEmpty(_gameData._GameOverKillBonusConfigure[i].maxKill))
				{
					if (kill <= int.Parse(_gameData._GameOverKillBonusConfigure[i].maxKill))
					{
						result = _gameData._GameOverKillBonusConfigure[i];
						break;
					}
				}
				else
				{
					result = _gameData._GameOverKillBonusConfigure[i];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// First AI row whose config equals num. An empty num returns null without scanning.
	/// </summary>
	public static AIConfigure getAIConfigure(string num)
	{
		AIConfigure result = null;
		if (gameData._AIConfigure.Length != 0 && !string.IsNullOrEmpty(num))
		{
			for (int i = 0; i < gameData._AIConfigure.Length; i++)
			{
				if (num == gameData._AIConfigure[i].config)
				{
					result = gameData._AIConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Chooses the AI start-up row for a game mode and player level. Each row stores its mode as an
	/// integer, which is cast to GlobalPersistanceData.GameMode and compared by name. Its
	/// playerLevel range, such as "5-10", is split on '-' and checked inclusively. The final row is
	/// accepted unconditionally when the scan reaches it, so it acts as the default.
	/// </summary>
	public static AIInitConfigure getAIInitConfigure(string gameMode, int playerLevel)
	{
		AIInitConfigure result = null;
		if (gameData._AIInitConfigure.Length != 0 && !string.IsNullOrEmpty(gameMode))
		{
			for (int i = 0; i < gameData._AIInitConfigure.Length; i++)
			{
				string[] levelRange = gameData._AIInitConfigure[i].playerLevel.Split('-');
				// In the mode flagged by MainMenuUICtrl.isThirdModle, the caller's gameMode is
				// replaced by MidLevel before every comparison. That mode therefore always uses
				// MidLevel rows.
				if (MainMenuUICtrl.isThirdModle)
				{
					gameMode = GlobalPersistanceData.GameMode.MidLevel.ToString();
				}
				if (i == gameData._AIInitConfigure.Length - 1 || (gameMode == ((GlobalPersistanceData.GameMode)int.Parse(gameData._AIInitConfigure[i].gameMode)).ToString() && playerLevel >= int.Parse(levelRange[0]) && playerLevel <= int.Parse(levelRange[1])))
				{
					result = gameData._AIInitConfigure[i];
					break;
				}
			}
		}
		// Logs the choice. It dereferences result, so it throws when the table is empty or
		// gameMode is empty.
		Debug.LogFormat("gameMOde:{0},level:{1},config:{2}", gameMode, playerLevel, result.aiConfig);
		return result;
	}

	public static AIConfigure getAIConfigure(int num)
	{
		return getAIConfigure(num.ToString());
	}

	/// <summary>
	/// Looks up the AI info row for num to get its battle key, then returns the first battle row
	/// with that key.
	/// </summary>
	public static AIBattleConfigure getAIBattleConfigure(string num)
	{
		AIBattleConfigure result = null;
		string battle = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).battle);
		if (gameData._AIBattleConfigure.Length != 0 && !string.IsNullOrEmpty(num))
		{
			for (int i = 0; i < gameData._AIBattleConfigure.Length; i++)
			{
				if (gameData._AIBattleConfigure[i].battle == battle)
				{
					result = gameData._AIBattleConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first AI info row whose level equals num. The AI sub-table lookups below resolve
	/// their keys through this method.
	/// </summary>
	public static AIInfoConfigure getAIInfoConfigure(string num)
	{
		AIInfoConfigure result = null;
		if (gameData._AIInfoConfigure.Length != 0)
		{
			for (int i = 0; i < gameData._AIInfoConfigure.Length; i++)
			{
				if (gameData._AIInfoConfigure[i].level == num)
				{
					result = gameData._AIInfoConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIInfoConfigure getAIInfoConfigure(int num)
	{
		return getAIInfoConfigure(num.ToString());
	}

	/// <summary>
	/// Two-step lookup: the AI info row's area key is matched against AIAreaConfigure.area. A
	/// missing info row or an empty key gives null.
	/// </summary>
	public static AIAreaConfigure getAIAreaConfigure(string num)
	{
		AIAreaConfigure result = null;
		string area = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).area);
		if (gameData._AIAreaConfigure.Length != 0 && !string.IsNullOrEmpty(area))
		{
			for (int i = 0; i < gameData._AIAreaConfigure.Length; i++)
			{
				if (area == gameData._AIAreaConfigure[i].area)
				{
					result = gameData._AIAreaConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIAreaConfigure getAIAreaConfigure(int num)
	{
		return getAIAreaConfigure(num.ToString());
	}

	/// <summary>
	/// Same two-step pattern, using the AI info row's followAttack key.
	/// </summary>
	public static AIFollowAttackConfigure getAIFollowAttackConfigure(string num)
	{
		AIFollowAttackConfigure result = null;
		string followAttack = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).followAttack);
		if (gameData._AIFollowAttackConfigure.Length != 0 && !string.IsNullOrEmpty(followAttack))
		{
			for (int i = 0; i < gameData._AIFollowAttackConfigure.Length; i++)
			{
				if (followAttack == gameData._AIFollowAttackConfigure[i].followAttack)
				{
					result = gameData._AIFollowAttackConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIFollowAttackConfigure getAIFollowAttackConfigure(int num)
	{
		return getAIFollowAttackConfigure(num.ToString());
	}

	/// <summary>
	/// Same two-step pattern, using the AI info row's escape key.
	/// </summary>
	public static AIEscapeConfigure getAIEscapeConfigure(string num)
	{
		AIEscapeConfigure result = null;
		string escape = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).escape);
		if (gameData._AIEscapeConfigure.Length != 0 && !string.IsNullOrEmpty(escape))
		{
			for (int i = 0; i < gameData._AIEscapeConfigure.Length; i++)
			{
				if (escape == gameData._AIEscapeConfigure[i].escape)
				{
					result = gameData._AIEscapeConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIEscapeConfigure getAIEscapeConfigure(int num)
	{
		return getAIEscapeConfigure(num.ToString());
	}

	/// <summary>
	/// Same two-step pattern, using the AI info row's findBlood key.
	/// </summary>
	public static AIFindBlood getAIFindBlood(string num)
	{
		AIFindBlood result = null;
		string findBlood = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).findBlood);
		if (gameData._AIFindBlood.Length != 0 && !string.IsNullOrEmpty(findBlood))
		{
			for (int i = 0; i < gameData._AIFindBlood.Length; i++)
			{
				if (findBlood == gameData._AIFindBlood[i].findBlood)
				{
					result = gameData._AIFindBlood[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIFindBlood getAIFindBlood(int num)
	{
		return getAIFindBlood(num.ToString());
	}

	/// <summary>
	/// Same two-step pattern, using the AI info row's timeNum key.
	/// </summary>
	public static AIDelayedLockTimeConfigure getAIDelayedLockTimeConfigure(string num)
	{
		AIDelayedLockTimeConfigure result = null;
		string timeNum = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).timeNum);
		if (gameData._AIDelayedLockTimeConfigure.Length != 0 && !string.IsNullOrEmpty(timeNum))
		{
			for (int i = 0; i < gameData._AIDelayedLockTimeConfigure.Length; i++)
			{
				if (timeNum == gameData._AIDelayedLockTimeConfigure[i].timeNum)
				{
					result = gameData._AIDelayedLockTimeConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIDelayedLockTimeConfigure getAIDelayedLockTimeConfigure(int num)
	{
		return getAIDelayedLockTimeConfigure(num.ToString());
	}

	/// <summary>
	/// Same two-step pattern. The AI info row's hurtNum is matched against the hurt field of
	/// AIHurtConfigure.
	/// </summary>
	public static AIHurtConfigure getAIHurtConfigure(string num)
	{
		AIHurtConfigure result = null;
		string hurtNum = ((getAIInfoConfigure(num) == null) ? string.Empty : getAIInfoConfigure(num).hurtNum);
		if (gameData._AIHurtConfigure.Length != 0 && !string.IsNullOrEmpty(hurtNum))
		{
			for (int i = 0; i < gameData._AIHurtConfigure.Length; i++)
			{
				if (hurtNum == gameData._AIHurtConfigure[i].hurt)
				{
					result = gameData._AIHurtConfigure[i];
					break;
				}
			}
		}
		return result;
	}

	public static AIHurtConfigure getAIHurtConfigure(int num)
	{
		return getAIHurtConfigure(num.ToString());
	}

	/// <summary>
	/// Hands out a random name not given before. The integer Random.Range excludes its upper bound,
	/// so index runs from 198 to Length - 2. The loop draws again while the name is already in
	/// nameList, and the picked name is then recorded there.
	/// </summary>
	public static NameConfigure getNameConfigure()
	{
		int index;
		do
		{
			index = UnityEngine.Random.Range(198, gameData._NameConfigure.Length - 1);
		}
		while (nameList.Contains(gameData._NameConfigure[index].RangeName));
		nameList.Add(gameData._NameConfigure[index].RangeName);
		if (gameData != null)
		{
			return gameData._NameConfigure[index];
		}
		return null;
	}

	/// <summary>
	/// First skill-cost row whose SkillLevel equals name, using the default key when none is given.
	/// </summary>
	public static SkillLevelUpCostConfig getSkillLevelUpCostConfig(string name = "JiaSu2")
	{
		SkillLevelUpCostConfig result = null;
		for (int i = 0; i < gameData._SkillLevelUpCostConfig.Length; i++)
		{
			if (name == gameData._SkillLevelUpCostConfig[i].SkillLevel)
			{
				result = gameData._SkillLevelUpCostConfig[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the final invincibility row, or null when the array field itself is null. It reads
	/// _gameData directly, so the asset must already be loaded.
	/// </summary>
	public static InvincibleConfigure getInvincibleConfigure()
	{
		if (_gameData._InvincibleConfigure == null)
		{
			return null;
		}
		return _gameData._InvincibleConfigure[_gameData._InvincibleConfigure.Length - 1];
	}

	/// <summary>
	/// First renderer-time row whose num matches, defaulting to "1".
	/// </summary>
	public static RendererTimeConfigure getRendererTimeConfigure(string num = "1")
	{
		RendererTimeConfigure result = null;
		for (int i = 0; i < gameData._RendererTimeConfigure.Length; i++)
		{
			if (num == gameData._RendererTimeConfigure[i].num)
			{
				result = gameData._RendererTimeConfigure[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Indexes the array directly by level, so level is a zero-based position, not a key. An
	/// out-of-range level throws rather than returning null.
	/// </summary>
	public static AchievementAccLoginDayConfigure getAchievementAccLoginDayConfigure(int level)
	{
		if (gameData._AchievementAccLoginDayConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementAccLoginDayConfigure[level];
	}

	/// <summary>
	/// Unlike the other achievement getters, this one checks the upper bound and returns null once
	/// level reaches the array length.
	/// </summary>
	public static AchievementShootShellCountConfigure getAchievementShootShellCountConfigure(int level)
	{
		if (level >= gameData._AchievementShootShellCountConfigure.Length)
		{
			return null;
		}
		return gameData._AchievementShootShellCountConfigure[level];
	}

	/// <summary>
	/// Direct zero-based index, as in getAchievementAccLoginDayConfigure.
	/// </summary>
	public static AchievementGameCountConfigure getAchievementGameCountConfigure(int level)
	{
		if (gameData._AchievementGameCountConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementGameCountConfigure[level];
	}

	/// <summary>
	/// Direct zero-based index into the best-kill achievement table.
	/// </summary>
	public static AchievementKillBestCountConfigure getAchievementKillBestCountConfigure(int level)
	{
		if (gameData._AchievementKillBestCountConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementKillBestCountConfigure[level];
	}

	/// <summary>
	/// Direct zero-based index into the kill-count achievement table.
	/// </summary>
	public static AchievementKillCountConfigure getAchievementKillCountConfigure(int level)
	{
		if (gameData._AchievementKillCountConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementKillCountConfigure[level];
	}

	/// <summary>
	/// Direct zero-based index into the coin achievement table.
	/// </summary>
	public static AchievementReciveCoinCountConfigure getAchievementReciveCoinCountConfigure(int level)
	{
		if (gameData._AchievementReciveCoinCountConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementReciveCoinCountConfigure[level];
	}

	/// <summary>
	/// Direct zero-based index into the skin-use achievement table.
	/// </summary>
	public static AchievementUsedSkinCountConfigure getAchievementUsedSkinCountConfigure(int level)
	{
		if (gameData._AchievementUsedSkinCountConfigure[level] == null)
		{
			return null;
		}
		return gameData._AchievementUsedSkinCountConfigure[level];
	}

	/// <summary>
	/// Matches the day number, converted to a string, against each row's Day. For example, day 3
	/// finds the row whose Day is "3".
	/// </summary>
	public static SignAwardConfigure getSignAwardConfigure(int day)
	{
		SignAwardConfigure result = null;
		for (int i = 0; i < gameData._SignAwardConfigure.Length; i++)
		{
			if (day.ToString() == gameData._SignAwardConfigure[i].Day)
			{
				result = gameData._SignAwardConfigure[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First revive-buff row whose num matches, defaulting to "num1".
	/// </summary>
	public static ReviveBuffConfigure getReviveBuffConfigure(string num = "num1")
	{
		ReviveBuffConfigure result = null;
		for (int i = 0; i < gameData._ReviveBuffConfigure.Length; i++)
		{
			if (num == gameData._ReviveBuffConfigure[i].num)
			{
				result = gameData._ReviveBuffConfigure[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the skin row for the ID, or a newly built neutral row. All multipliers in that row
	/// are "1" and BagCount is "0", so an unknown skin leaves level stats unchanged in
	/// addTankEntityBasicData.
	/// </summary>
	public static TankSkinConfigure getTankSkinConfigure(string tankSkin)
	{
		TankSkinConfigure result = null;
		for (int i = 0; i < gameData._TankSkinConfigure.Length; i++)
		{
			if (tankSkin == gameData._TankSkinConfigure[i].tankSkinID)
			{
				result = gameData._TankSkinConfigure[i];
				break;
			}
		}
		if (result == null)
		{
			result = new TankSkinConfigure();
			result.Health = "1";
			result.MoveSpeed = "1";
			result.ShellSpeed = "1";
			result.ShootRange = "1";
			result.tankSkinID = "1";
			result.Crit = "1";
			result.BagCount = "0";
			result.Attack = "1";
			result.AttackRange = "1";
			result.AttackSpeed = "1";
			result.AttenuationCoefficient = "1";
		}
		return result;
	}

	/// <summary>
	/// First health-prop row whose num matches. It reads _gameData directly, as do the other prop
	/// lookups below.
	/// </summary>
	public static PropsModleHealth getPropsModleHealth(string num)
	{
		PropsModleHealth result = null;
		for (int i = 0; i < _gameData._PropsModleHealth.Length; i++)
		{
			if (num == _gameData._PropsModleHealth[i].num)
			{
				result = _gameData._PropsModleHealth[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First bramble-prop row whose num matches, or null.
	/// </summary>
	public static PropsModleBrambles getPropsModleBrambles(string num)
	{
		PropsModleBrambles result = null;
		for (int i = 0; i < _gameData._PropsModleBrambles.Length; i++)
		{
			if (num == _gameData._PropsModleBrambles[i].num)
			{
				result = _gameData._PropsModleBrambles[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First mine-prop row whose num matches, or null.
	/// </summary>
	public static PropsModleMine getPropsModleMine(string num)
	{
		PropsModleMine result = null;
		for (int i = 0; i < _gameData._PropsModleMine.Length; i++)
		{
			if (num == _gameData._PropsModleMine[i].num)
			{
				result = _gameData._PropsModleMine[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First grass-prop row whose num matches, or null.
	/// </summary>
	public static PropsModleGrass getPropsModleGrass(string num)
	{
		PropsModleGrass result = null;
		for (int i = 0; i < _gameData._PropsModleGrass.Length; i++)
		{
			if (num == _gameData._PropsModleGrass[i].num)
			{
				result = _gameData._PropsModleGrass[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First extra-attack-prop row whose num matches, or null.
	/// </summary>
	public static PropsModleMoreAttack getPropsModleMoreAttack(string num)
	{
		PropsModleMoreAttack result = null;
		for (int i = 0; i < _gameData._PropsModleMoreAttack.Length; i++)
		{
			if (num == _gameData._PropsModleMoreAttack[i].num)
			{
				result = _gameData._PropsModleMoreAttack[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// First gift package row whose ID matches, or null.
	/// </summary>
	public static GiftPackageConfigure getGiftPackageConfigure(string id)
	{
		GiftPackageConfigure result = null;
		for (int i = 0; i < gameData._GiftPackageConfigure.Length; i++)
		{
			if (gameData._GiftPackageConfigure[i].ID == id)
			{
				result = gameData._GiftPackageConfigure[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the first row of the first-day gift table. An empty array throws instead of
	/// returning null.
	/// </summary>
	public static GiftPackageFirstDayConfigure getGiftPackageFirstDayConfigure()
	{
		if (gameData._GiftPackageFirstDayConfigure[0] == null)
		{
			return null;
		}
		return gameData._GiftPackageFirstDayConfigure[0];
	}

	/// <summary>
	/// Finds the follow-up gift row whose Pay equals the given first-day payment value.
	/// </summary>
	public static GiftPackageAnotherDayConfigure getGiftPackageAnotherDayConfigure(string FirstDayPay)
	{
		GiftPackageAnotherDayConfigure result = null;
		for (int i = 0; i < gameData._GiftPackageAnotherDayConfigure.Length; i++)
		{
			if (gameData._GiftPackageAnotherDayConfigure[i].Pay == FirstDayPay)
			{
				result = gameData._GiftPackageAnotherDayConfigure[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Splits the Tank field of the first matching package on '-'. For example, "1001-2003" gives
	/// ["1001", "2003"]. An unknown ID gives an empty list.
	/// </summary>
	public static List<string> getGiftPackageTanks(string id)
	{
		List<string> list = new List<string>();
		for (int i = 0; i < gameData._GiftPackageConfigure.Length; i++)
		{
			if (gameData._GiftPackageConfigure[i].ID == id)
			{
				string[] tanks = gameData._GiftPackageConfigure[i].Tank.Split('-');
				for (int j = 0; j < tanks.Length; j++)
				{
					list.Add(tanks[j]);
				}
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Same split as the ID overload, applied directly to a package row the caller already holds.
	/// </summary>
	public static List<string> getGiftPackageTanks(GiftPackageConfigure config)
	{
		List<string> list = new List<string>();
		string[] tanks = config.Tank.Split('-');
		for (int i = 0; i < tanks.Length; i++)
		{
			list.Add(tanks[i]);
		}
		return list;
	}

	/// <summary>
	/// Final spike row. It reads _gameData directly, so the asset must already be loaded.
	/// </summary>
	public static SpikeConfigure getSpikeConfigure()
	{
		return _gameData._SpikeConfigure[_gameData._SpikeConfigure.Length - 1];
	}

	/// <summary>
	/// There is no break, so when several rows share num, the last one wins.
	/// </summary>
	public static TipsByOrder getTipsByOrder(string num)
	{
		TipsByOrder result = null;
		for (int i = 0; i < _gameData._TipsByOrder.Length; i++)
		{
			if (_gameData._TipsByOrder[i].num == num)
			{
				result = _gameData._TipsByOrder[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Number of ordered tips, so callers can step through getTipsByOrder.
	/// </summary>
	public static int getTipsByOrderCount()
	{
		return _gameData._TipsByOrder.Length;
	}

	/// <summary>
	/// Picks a number from 0 to 999 and reduces it modulo the table length, so the index always
	/// falls inside the table. An empty table makes the modulo throw DivideByZeroException.
	/// </summary>
	public static TipsByRandom getTipsByRandom()
	{
		TipsByRandom result = null;
		int index = UnityEngine.Random.Range(0, 1000) % _gameData._TipsByRandom.Length;
		if (index < _gameData._TipsByRandom.Length)
		{
			result = _gameData._TipsByRandom[index];
		}
		return result;
	}

	/// <summary>
	/// Returns the time string of the final tips-time row.
	/// </summary>
	public static string getTipsTime()
	{
		return _gameData._TipsTime[_gameData._TipsTime.Length - 1].time;
	}

	/// <summary>
	/// Last free-play row whose tankID matches, since the scan does not stop early.
	/// </summary>
	public static FreePlayConfigure getFreePlayConfigure(string tankID)
	{
		FreePlayConfigure result = null;
		for (int i = 0; i < _gameData._FreePlayConfigure.Length; i++)
		{
			if (_gameData._FreePlayConfigure[i].tankID == tankID)
			{
				result = _gameData._FreePlayConfigure[i];
			}
		}
		return result;
	}

	/// <summary>
	/// Count of battle rows. It is not necessarily the largest index key.
	/// </summary>
	public static int getBattleLength()
	{
		return gameData._BattleConfigure.Length;
	}

	/// <summary>
	/// Last battle row whose index string equals the argument. A null argument throws, because
	/// Equals is called on it.
	/// </summary>
	public static BattleConfigure getBattleConfigure(string index)
	{
		BattleConfigure result = null;
		for (int i = 0; i < gameData._BattleConfigure.Length; i++)
		{
			if (index.Equals(gameData._BattleConfigure[i].index))
			{
				result = gameData._BattleConfigure[i];
			}
		}
		return result;
	}

	public static BattleConfigure getBattleConfigure(int index)
	{
		return getBattleConfigure(index.ToString());
	}

	/// <summary>
	/// Final battle-distance row.
	/// </summary>
	public static BattleDistance getBattleDistance()
	{
		return gameData._BattleDistance[gameData._BattleDistance.Length - 1];
	}

	/// <summary>
	/// Last airdrop row whose num matches. A null num throws, because Equals is called on it.
	/// </summary>
	public static BattleAirdropConfigure getBattleAirdropConfigure(string num)
	{
		BattleAirdropConfigure result = null;
		for (int i = 0; i < gameData._BattleAirdropConfigure.Length; i++)
		{
			if (num.Equals(gameData._BattleAirdropConfigure[i].num))
			{
				result = gameData._BattleAirdropConfigure[i];
			}
		}
		return result;
	}

	public static BattleAirdropConfigure getBattleAirdropConfigure(int num)
	{
		return getBattleAirdropConfigure(num.ToString());
	}

	/// <summary>
	/// Each of the following battle getters returns the final row of its single-row table.
	/// </summary>
	public static BattleThrounghConfigure getBattleThrounghConfigure()
	{
		return gameData._BattleThrounghConfigure[gameData._BattleThrounghConfigure.Length - 1];
	}

	public static BattleReboundConfigure getBattleReboundConfigure()
	{
		return gameData._BattleReboundConfigure[gameData._BattleReboundConfigure.Length - 1];
	}

	public static BattleViewConfigure getBattleViewConfigure()
	{
		return gameData._BattleViewConfigure[gameData._BattleViewConfigure.Length - 1];
	}

	public static BattleShootRangeConfigure getBattleShootRangeConfigure()
	{
		return gameData._BattleShootRangeConfigure[gameData._BattleShootRangeConfigure.Length - 1];
	}

	public static BattleBulletSpeedConfigure getBattleBulletSpeedConfigure()
	{
		return gameData._BattleBulletSpeedConfigure[gameData._BattleBulletSpeedConfigure.Length - 1];
	}

	public static BattleGrassConfigure getBattleGrassConfigure()
	{
		return gameData._BattleGrassConfigure[gameData._BattleGrassConfigure.Length - 1];
	}

	public static BattleBloodConfigure getBattleBloodConfigure()
	{
		return gameData._BattleBloodConfigure[gameData._BattleBloodConfigure.Length - 1];
	}

	public static BattleMoreAttackConfigure getBattleMoreAttackConfigure()
	{
		return gameData._BattleMoreAttackConfigure[gameData._BattleMoreAttackConfigure.Length - 1];
	}

	public static BattlePetrifactionConfigure getBattlePetrifactionConfigure()
	{
		return gameData._BattlePetrifactionConfigure[gameData._BattlePetrifactionConfigure.Length - 1];
	}

	/// <summary>
	/// Final achievement-name row. It reads _gameData directly.
	/// </summary>
	public static AchievementNameConfigure getAchievementNameConfigure()
	{
		return _gameData._AchievementNameConfigure[_gameData._AchievementNameConfigure.Length - 1];
	}

	/// <summary>
	/// The following getters return the asset's own arrays, so any change a caller makes is seen by
	/// every later caller.
	/// </summary>
	public static LevelSkinConfigure[] getLevelSkinConfigure()
	{
		return _gameData._LevelSkinConfigure;
	}

	public static LevelRewardConfig[] getLevelRewardConfigure()
	{
		return _gameData._LevelRewardConfig;
	}

	public static LevelExpSkillConfig[] getLevelExpSkillConfig()
	{
		return _gameData._LevelExpSkillConfig;
	}

	public static LevelRankSkillConfig[] getLevelRankSkillConfig()
	{
		return _gameData._LevelRankSkillConfig;
	}

	public static LevelExpConfig[] getLevelExpConfig()
	{
		return _gameData._LevelExpConfig;
	}

	public static DoubleKillConfig[] getDoubleKillConfig()
	{
		return _gameData._DoubleKillConfig;
	}

	public static DemoGiftConfig[] getDemoGiftConfig()
	{
		return _gameData._DemoGiftConfig;
	}

	/// <summary>
	/// Maps a tank ID to its upgrade table. IDs above 1000 are reduced by integer division, so 3005
	/// becomes 3 and 7999 becomes 7. Exactly 1000, 8001 or any number outside 1 to 7 falls to the
	/// default table of tank 1.
	/// </summary>
	public static TankUpgradeConfig[] getTankUpgradeConfig(int tankId)
	{
		if (tankId > 1000)
		{
			tankId /= 1000;
		}
		switch (tankId)
		{
		case 1:
			return _gameData._Tank1UpgradeConfig;
		case 2:
			return _gameData._Tank2UpgradeConfig;
		case 3:
			return _gameData._Tank3UpgradeConfig;
		case 4:
			return _gameData._Tank4UpgradeConfig;
		case 5:
			return _gameData._Tank5UpgradeConfig;
		case 6:
			return _gameData._Tank6UpgradeConfig;
		case 7:
			return _gameData._Tank7UpgradeConfig;
		default:
			return _gameData._Tank1UpgradeConfig;
		}
	}

	/// <summary>
	/// Returns the first task whose id equals taskId as a string, or null.
	/// </summary>
	public static TaskConfig getTaskConfig(int taskId)
	{
		foreach (TaskConfig taskConfig in _gameData._TaskConfigs)
		{
			if (taskConfig.id == taskId.ToString())
			{
				return taskConfig;
			}
		}
		return null;
	}

	public static TaskConfig[] getTaskConfig()
	{
		return _gameData._TaskConfigs;
	}

	/// <summary>
	/// Returns the total-task row whose id equals day as a string, or null.
	/// </summary>
	public static TotalTaskConfig getTotalTaskConfig(int day)
	{
		foreach (TotalTaskConfig totalTaskConfig in _gameData._TotalTaskConfigs)
		{
			if (totalTaskConfig.id == day.ToString())
			{
				return totalTaskConfig;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first box row whose id equals boxId as a string, or null.
	/// </summary>
	public static BoxConfig GetBoxConfig(int boxId)
	{
		foreach (BoxConfig boxConfig in _gameData._BoxConfigs)
		{
			if (boxConfig.id == boxId.ToString())
			{
				return boxConfig;
			}
		}
		return null;
	}
}
