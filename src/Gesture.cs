/*
 * Recognizes one-finger touch strokes on Android, or left-mouse strokes elsewhere, as flicks in
 * four directions or as circles. Every frame, updateInput routes the input phase to start, move
 * and end helpers. These record screen-normalized points and count right and left turns between
 * successive movement steps. On release the stroke is classified into type. Callers poll with
 * isType, and a true answer consumes the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class Gesture
{

    /// <summary>
    /// Strokes lasting longer than two seconds of scaled time, summed from Time.deltaTime while
    /// moving, are rejected.
    /// </summary>
    private const float MAX_UPDATE_TIME = 2;
    /// <summary>
    /// Measured in screen pixels, because startPos and curPos are raw input positions.
    /// </summary>
    private const float ENOUGH_DISTANCE = 10;

    enum TwoVectorRelativeDirection
    {
        Right,
        Left,
        Intersect,
    }

    GestureType type;

    List<Vector3> points = new List<Vector3>();
    /// <summary>
    /// Counts of movement steps going up, down, left and right, at indices 0 to 3, as filled in
    /// updateAddPoints.
    /// </summary>
    int[] directionCount = new int[4];

    bool hasStartUpdate = false;
    float timeCounter;

    Vector3 startPos;
    Vector3 preDirection, curDirection;
    Vector3 curPos, prePos;
    bool isCircle, hasDistanceEnough;
    int atRightCount, atLeftCount;
    Vector2 flickDirection;
    float flickSpeed;

    #region API
    public Vector2 getFlickDirection()
    {
        return flickDirection;
    }

    public float getFlickSpeed()
    {
        return flickSpeed;
    }

    /// <summary>
    /// Reading consumes the gesture: a matching query resets type to Null, so only the first caller
    /// for a stroke sees true.
    /// </summary>
    public bool isType(GestureType t)
    {
        if (t == type)
        {
            type = GestureType.Null;
            return true;
        }
        return false;
    }

    public void updateInput()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is tracked; any other fingers are ignored.
                updateInput(Input.GetTouch(0));
            }
        }
        else
        {
            updatePCInput();
        }
    }

    public void updateInput(Touch touch)
    {
        curPos = touch.position;
        if (touch.phase == TouchPhase.Began)
        {
            touchStartHelper();
        }
        else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            touchMoveHelper();
        }
        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            touchEndHelper();
        }
        // Must run after the helpers, since updateAddPoints takes the step as curPos minus prePos
        // from the previous frame.
        prePos = curPos;

        Debug.Log("touch:" + touch.phase);
    }
    #endregion


    #region
    void updatePCInput()
    {
        curPos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touchStartHelper();
        }
        else if (Input.GetMouseButton(0))
        {
            touchMoveHelper();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            touchEndHelper();
        }
        prePos = curPos;
    }

    void reset()
    {
        timeCounter = 0;
        startPos = curPos;

        type = GestureType.Null;

        points.Clear();
        isCircle = false;

        hasDistanceEnough = false;

        atRightCount = atLeftCount = 0;

        // Points are stored as fractions of the screen size, while directions, distance and speed
        // use pixels.
        points.Add(new Vector3(curPos.x / Screen.width, curPos.y / Screen.height, 0));

        for (int i = 0; i < directionCount.Length; i++)
        {
            directionCount[i] = 0;
        }
    }

    void updateAddPoints()
    {
        if (curPos != prePos)
        {
            points.Add(new Vector3(curPos.x / Screen.width, curPos.y / Screen.height, 0));
            curDirection = curPos - prePos;
            // With more than two points, preDirection comes from an earlier step of this stroke
            // rather than the previous stroke, so the turn count is valid.
            if (points.Count > 2)
            {
                if (getDirectionType(preDirection, curDirection) == TwoVectorRelativeDirection.Right)
                    atRightCount++;
                else if (getDirectionType(preDirection, curDirection) == TwoVectorRelativeDirection.Left)
                    atLeftCount++;
            }

            if (curDirection.y > 0) directionCount[0]++;
            if (curDirection.y < 0) directionCount[1]++;
            if (curDirection.x < 0) directionCount[2]++;
            if (curDirection.x > 0) directionCount[3]++;

            preDirection = curDirection;
        }
    }

    void touchStartHelper()
    {
        reset();
        hasStartUpdate = true;
    }

    void touchMoveHelper()
    {

        timeCounter += Time.deltaTime;

        // A move without a recorded start (for example, a missed Began frame) starts the stroke
        // lazily.
        if (!hasStartUpdate)
        {
            hasStartUpdate = true;
            reset();
        }
        updateAddPoints();
    }

    void touchEndHelper()
    {
        // An end with no started stroke is ignored, and type is left as it was.
        if (!hasStartUpdate) return;
        hasStartUpdate = false;
        updateAddPoints();

        // Example: start (100,100) and end (105,105) are about 7.07 px apart, under 10, so the
        // stroke yields Null.
        if (Vector3.Distance(startPos, curPos) > ENOUGH_DISTANCE)
        {
            hasDistanceEnough = true;
        }

        if (timeCounter > MAX_UPDATE_TIME || !hasDistanceEnough)
        {
            type = GestureType.Null;
            return;
        }

        if (isCircle)
        {
            if (atRightCount > atLeftCount)
            {
                type = GestureType.CIRCLE_CLOCKWISE;
            }
            else
            {
                type = GestureType.CIRCLE_ANTICLOCKWISE;
            }
        }
        else if (points.Count > 1)
        {
            Vector2 direction = curPos - startPos;
            float x = direction.x, y = direction.y;

            flickDirection = direction.normalized;
            // Pixels per second; the Max guards against dividing by zero when no move frames added
            // time. Example: 300 px over 0.25 s gives 1200.
            flickSpeed = direction.magnitude / Mathf.Max(timeCounter, Time.deltaTime);
            // The diagonals split the plane into quadrants. (50,20) has 20<50 and 20>-50, so it is
            // RIGHT. A stroke exactly on a diagonal, such as (30,30), fails every test and falls
            // to DOWN.
            if (y < x && y > -x) type = GestureType.RIGHT;
            else if (y > x && y < -x) type = GestureType.LEFT;
            else if (y > x && y > -x) type = GestureType.UP;
            else type = GestureType.DOWN;
        }
        else
        {
            type = GestureType.Null;
        }
    }

    TwoVectorRelativeDirection getDirectionType(Vector3 v1, Vector3 v2)
    {
        return getDirectionType(new Vector2(v1.x, v1.y), new Vector2(v2.x, v2.y));
    }

    TwoVectorRelativeDirection getDirectionType(Vector2 v1, Vector2 v2)
    {
        // vRight is v1 turned 90 degrees clockwise, so a positive dot product means v2 turns
        // right. Example: v1=(0,1) gives vRight=(1,0), and v2=(1,1) has dot 1, which is Right.
        Vector2 vRight = new Vector2(v1.y, -v1.x);
        // The int cast truncates, so dot products of magnitude below 1, common with tiny pixel
        // steps, count as Intersect.
        int dot = (int)Vector2.Dot(vRight, v2);

        if (dot > 0) return TwoVectorRelativeDirection.Right;
        if (dot < 0) return TwoVectorRelativeDirection.Left;
        return TwoVectorRelativeDirection.Intersect;
    }
    #endregion
}
