/*
 * Chases objectToFollow in FixedUpdate, easing toward a point distance behind it along the rig's
 * own current yaw and height above it, and can also look at it. OnEnable stamps the start and sets
 * the followed rigidbody's angular drag to 0.8. From half a second later, Update lowers posDamping
 * by 3 per second to a floor of 1, so the catch-up is fast at first and then loosens. Following
 * pauses whenever CameraController.isUpdate is off.
 */
using UnityEngine;

public class CameraFlyFollow : MonoBehaviour
{
    public Transform objectToFollow;
    public bool isLookAt;
    public bool isSmoothLookat;
    public float distance = 2.0f;
    public float height = 0.5f;
    public float lookAtDamping = 1;
    public float posDamping = 5;
    public float startFlyTime;

    void Start()
    {

    }

    void Update()
    {

        if (Time.time - startFlyTime > 0.5f)
        {
            if (posDamping > 1)
            {
                posDamping -= Time.deltaTime * 3;
            }
            else
            {
                posDamping = 1;
            }
        }
    }

    void OnEnable()
    {
        startFlyTime = Time.time;
        objectToFollow.rigidbody.angularDrag = 0.8f;
    }

    void FixedUpdate()
    {
        follow(isLookAt, Time.fixedDeltaTime);
    }

    public void forceToFollowPos()
    {
        var y = objectToFollow.position.y + height;
        // Places the camera opposite the ball's horizontal velocity, then lifts it to height above
        // the ball and aims at it.
        transform.position = objectToFollow.position - MathHelper.setY(objectToFollow.rigidbody.velocity.normalized, 0f) * distance;
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
        transform.LookAt(objectToFollow, Vector3.up);
    }

    private void follow(bool isLookat, float deltaTime)
    {
        if (!MonoInstance<CameraController>.instance.isUpdate) return;
        if (!objectToFollow) return;
        var angle = transform.eulerAngles.y;
        Quaternion rotation = Quaternion.Euler(0, angle, 0);
        Vector3 targetPos = objectToFollow.position;
        // The offset uses the camera's own yaw, so it trails along the view direction. Example: a
        // fixed step of 0.02 with posDamping 5 closes 10% of the gap per step.
        targetPos -= rotation * Vector3.forward * distance;

        targetPos = new Vector3(targetPos.x, objectToFollow.position.y + height, targetPos.z);
        transform.position = Vector3.Lerp(transform.position, targetPos, deltaTime * posDamping);

        if (isLookat)
        {
            if (isSmoothLookat)
            {
                // LookAt is used only to compute the goal rotation, and the result is blended from
                // the saved rotation by lookAtDamping.
                var temp = transform.rotation;
                transform.LookAt(objectToFollow, Vector3.up);
                var temp1 = transform.rotation;
                transform.rotation = Quaternion.Lerp(temp, temp1, deltaTime * lookAtDamping);
            }
            else
            {
                transform.LookAt(objectToFollow, Vector3.up);
            }
        }
    }
}
