// Entitas-generated code of the game, written by hand in the generator's shape: the game context.
public sealed partial class GameContext : Entitas.Context<GameEntity>
{
}
