// Entitas-generated code of the game, written by hand in the generator's shape: the contexts.
public partial class Contexts
{
    static Contexts _sharedInstance;

    public static Contexts sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new Contexts();
            }
            return _sharedInstance;
        }
        set
        {
            _sharedInstance = value;
        }
    }

    public GameContext game { get; set; }

    public Contexts()
    {
        game = new GameContext();
    }
}
