// Entitas-generated code of the game, written by hand in the generator's shape: the game matchers the game uses.
using Entitas;

public sealed partial class GameMatcher
{
    public static IMatcher<GameEntity> FirePutDown { get; } = Matcher<GameEntity>.AllOf(GameComponentsLookup.FirePutDown);
    public static IMatcher<GameEntity> Level { get; } = Matcher<GameEntity>.AllOf(GameComponentsLookup.Level);
    public static IMatcher<GameEntity> NoHealth { get; } = Matcher<GameEntity>.AllOf(GameComponentsLookup.NoHealth);
    public static IMatcher<GameEntity> Tank { get; } = Matcher<GameEntity>.AllOf(GameComponentsLookup.Tank);

    public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers)
    {
        return Matcher<GameEntity>.AllOf(matchers);
    }
}
