// Entitas-generated code of the game, written by hand in the generator's shape: the game components' indices.
public static class GameComponentsLookup
{
    /// <summary>
    /// The 22 indices run from 0 to 21 in alphabetical order of component name. Each names the slot
    /// that GameEntity reads and writes, so two components sharing a number would collide in one
    /// slot.
    /// </summary>
    public const int Attack = 0;
    public const int AttackRange = 1;
    public const int AttenuationCoefficient = 2;
    public const int BagCount = 3;
    public const int Crit = 4;
    public const int CurrentBagCount = 5;
    public const int Elastic = 6;
    public const int Exp = 7;
    public const int ExtraSpeed = 8;
    public const int FirePutDown = 9;
    public const int Health = 10;
    public const int HurtByWho = 11;
    public const int ID = 12;
    public const int Level = 13;
    public const int MoreAttackSpeed = 14;
    public const int NoHealth = 15;
    public const int Prefab = 16;
    public const int ShellSpeed = 17;
    public const int ShootRange = 18;
    /// <summary>
    /// Tank is a flag component with no fields, so its slot is only ever filled or empty.
    /// </summary>
    public const int Tank = 19;
    public const int TankSkinID = 20;
    public const int Through = 21;
}
