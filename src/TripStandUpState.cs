/// <summary>
/// Stand-up phase after a trip: entering plays the stand-up animation blended into idle, and update
/// then waits for the animation controller to stop.
/// </summary>
public class TripStandUpState : State<TripRole> {
    private static TripStandUpState instance;

    private TripStandUpState() {}  
    public static TripStandUpState getInstance() {
        if (instance == null) {
            instance = new TripStandUpState();
        }
        return instance;
    }
    public override void enter(TripRole owner) {
        owner.animationCtrl.standUp();
        owner.animationCtrl.blendIdle();
    }

    public override void update(TripRole owner, float deltaTime)
    {
        // Once nothing is playing, the role swap reads the isTouchDown flag that TripState left on
        // the owner, giving TOUCH_DOWN_HAPPY or SAD.
        if(!owner.animationCtrl.isPlaying())
        {
            if (owner.isTouchDown) {
                owner.player.changeRole(RoleType.TOUCH_DOWN_HAPPY);
            }
            else {
                owner.player.changeRole(RoleType.SAD);
            }
        }
    }
}
