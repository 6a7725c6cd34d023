/*
 * Keeps two static goal positions at z=54.8 and z=-54.8, chosen by attack direction. As a trigger
 * component it reports any collider that enters it to BallState as a goal.
 */
using UnityEngine;

public class Goalposts : MonoBehaviour
{

    public const float height = 3.048f;
    public const float width = 5.64f;
    public Vector3 postion = new Vector3(0, 0, 54.8f);

    // The engine creates the component on the posts' trigger object without arguments.
    Goalposts()
    {
    }

    Goalposts(Vector3 pos)
    {
        postion = pos;
    }

    static Goalposts forwardGoalposts = new Goalposts(new Vector3(0, 0, 54.8f));
    static Goalposts backGoalposts = new Goalposts(new Vector3(0, 0, -54.8f));

    public static Goalposts getGoalposts(AttackDirection direction)
    {
        if (direction == AttackDirection.FORWARD)
            return forwardGoalposts;
        else
            return backGoalposts;
    }

    void OnTriggerEnter(Collider other)
    {
        // Fires for any collider entering the trigger, with no check on what it is.
        BallState.instance.onGoal();
    }
}
