/// <summary>
/// Lazily created single shared state for Tutorial owners; its update is empty, so it adds no
/// per-frame behaviour.
/// </summary>
public class GlobalTutorialState : State<Tutorial> {
    private static GlobalTutorialState instance;

    private GlobalTutorialState() {}  
    public static GlobalTutorialState getInstance() {
        if (instance == null) {
            instance = new GlobalTutorialState();
        }
        return instance;
    }

    public override void update(Tutorial owner, float deltaTime) {
    }
}
