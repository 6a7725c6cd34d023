/*
 * Static math helpers, mostly for the ground plane, where a Vector2 (x, y) stands for world (x, z)
 * with height dropped. Besides vector, rotation, region, random and unit helpers, it has intercept
 * solvers. These assume the target moves in a straight line at constant speed and solve a
 * quadratic for where the chaser can meet it. The Transform-based solver also sets the static
 * canHit flag, which callers read after calling it.
 */
using UnityEngine;

public class MathHelper
{

    /// <summary>
    /// Metres per yard.
    /// </summary>
    public const float yard = 0.9144f;

    #region Vector3 Operation

    /// <summary>
    /// Sets the vector3 X.
    /// </summary>
    /// <returns>The vector3 X.</returns>
    /// <param name="vec3">Vec3.</param>
    /// <param name="x">The x coordinate.</param>
    public static Vector3 setX(Vector3 vec3, float x)
    {
        return new Vector3(x, vec3.y, vec3.z);
    }

    /// <summary>
    /// Sets the vector3 Y.
    /// </summary>
    /// <returns>The vector3 Y.</returns>
    /// <param name="vec3">Vec3.</param>
    /// <param name="y">The y coordinate.</param>
    public static Vector3 setY(Vector3 vec3, float y)
    {
        return new Vector3(vec3.x, y, vec3.z);
    }

    /// <summary>
    /// Sets the vector3 Z.
    /// </summary>
    /// <returns>The vector3 Z.</returns>
    /// <param name="vec3">Vec3.</param>
    /// <param name="z">The z coordinate.</param>
    public static Vector3 setZ(Vector3 vec3, float z)
    {
        return new Vector3(vec3.x, vec3.y, z);
    }
    #endregion


    #region Convert
    /// <summary>
    /// Z in Vector3 convert with Y in Vector2.
    /// </summary>
    /// <returns>The ZinVec3 convertTo YinVec2.</returns>
    /// <param name="vec3">Vec3.</param>
    public static Vector2 vector3To2(Vector3 vec3)
    {
        // Drops height, mapping world z into Vector2.y.
        return new Vector2(vec3.x, vec3.z);
    }

    public static Vector3 vector2To3(Vector2 vec2)
    {
        return new Vector3(vec2.x, 0, vec2.y);
    }

    public static Vector3[] vector2ArrayTo3(Vector2[] vec2s)
    {
        Vector3[] res = new Vector3[vec2s.Length];
        for (int i = 0; i < vec2s.Length; i++)
        {
            res[i] = vector2To3(vec2s[i]);
        }
        return res;
    }
    #endregion


    #region Direction
    /// <summary>
    /// Rotates the direction.
    /// </summary>
    /// <returns>The direction.</returns>
    /// <param name="direction">Direction.</param>
    /// <param name="angle">Angle.</param>
    public static Vector2 rotateDirection(Vector2 direction, float angle)
    {
        // Negating the angle makes positive angles rotate clockwise. Example: (0,1) rotated by 90
        // gives cos 0 and sin -1, so the result is (1,0).
        angle *= Mathf.Deg2Rad;

        float cosVal = Mathf.Cos(-angle), sinVal = Mathf.Sin(-angle);
        return new Vector2(
            direction.x * cosVal - direction.y * sinVal,
            direction.x * sinVal + direction.y * cosVal
        );
    }

    /// <summary>
    /// Rotates the direction.
    /// </summary>
    /// <returns>The direction.</returns>
    /// <param name="direction">Direction.</param>
    /// <param name="angle">Angle.</param>
    public static Vector3 rotateDirection(Vector3 direction, float angle)
    {
        // Same rotation on the x-z plane, with y forced to 0: forward (0,0,1) rotated by 90
        // becomes (1,0,0).
        angle *= Mathf.Deg2Rad;
        float cosVal = Mathf.Cos(-angle), sinVal = Mathf.Sin(-angle);
        return new Vector3(
            direction.x * cosVal - direction.z * sinVal,
            0,
            direction.x * sinVal + direction.z * cosVal
        );
    }

    public static Vector3 geDirectionRightNormal(Vector3 direction)
    {
        // Right-hand normal on the ground: forward (0,0,1) gives (1,0,0); y is discarded.
        return new Vector3(direction.z, 0, -direction.x).normalized;
    }

    public static Vector2 geDirectionRightNormal(Vector2 direction)
    {
        return new Vector2(direction.y, -direction.x).normalized;
    }

    public static bool isDirectionAtDirecitonRight(Vector2 me, Vector2 other)
    {
        Vector2 meRight = new Vector2(me.y, -me.x);
        // Strictly to the right; a collinear or zero other returns false.
        return Vector2.Dot(meRight, other) > 0;
    }

    public static bool isDirectionAtDirecitonRight(Vector3 me, Vector3 other)
    {
        // Both vectors are compared on x-z only; their heights are ignored.
        Vector2 meRight = new Vector2(me.z, -me.x);
        return Vector2.Dot(meRight, vector3To2(other)) > 0;
    }
    #endregion


    #region
    public static bool isInRect(Rect rect, Vector2 pos)
    {
        // Edges are inclusive.
        if (pos.x >= rect.xMin && pos.x <= rect.xMax
            && pos.y >= rect.yMin && pos.y <= rect.yMax)
        {
            return true;
        }
        return false;
    }

    public static bool isInRect(Rect rect, Vector3 pos)
    {
        // The rect's y range is compared against world z.
        if (pos.x >= rect.xMin && pos.x <= rect.xMax
            && pos.z >= rect.yMin && pos.z <= rect.yMax)
        {
            return true;
        }
        return false;
    }

    public static bool isInRegion(Region region, Vector3 pos)
    {
        if (pos.x >= region.xMin && pos.x <= region.xMax
            && pos.z >= region.yMin && pos.z <= region.yMax)
        {
            return true;
        }
        return false;
    }
    #endregion


    #region physics

    /// <summary>
    /// Solves h1 = h0 + v0y*t + g*t*t/2, with g = Physics.gravity.y (negative), and takes the
    /// later, descending root. Example: v0y=10, h0=h1=0 and g=-9.81 give val=100 and t=20/9.81,
    /// about 2.04 s.
    /// </summary>
    public static float getBallFlyTime(float v0_y, float h0, float h1)
    {
        if (GameController.isDebugLog)
        {
            Debug.LogWarning("v0y:" + v0_y);
            Debug.LogWarning("max height:" + (v0_y * v0_y / (-2 * Physics.gravity.y) + h0));
        }

        float delta = h1 - h0;

        float val = v0_y * v0_y + 2 * Physics.gravity.y * delta;
        // A negative discriminant means h1 is above the apex, and 0 is returned.
        if (val < 0)
        {
            return 0;
        }
        return (v0_y + Mathf.Sqrt(val)) / (-Physics.gravity.y);
    }

    #endregion


    #region transform support


    public static bool isTransfromAtTransformFront(Transform me, Transform other)
    {
        Vector3 dir = other.position - me.position;
        return Vector3.Dot(dir, me.forward) > 0;
    }

    #endregion


    #region Others

    /// <summary>
    /// Gets the random no repeat nums.
    /// </summary>
    /// <returns>The random no repeat 0 to n -1.</returns>
    /// <param name="n">Range.</param>
    public static int[] getRandomNoRepeatNums(int n)
    {
        if (n <= 0)
        {
            return null;
        }
        // n<=0 returns null. Otherwise the values 0..n-1 are shuffled in place by swapping each
        // slot i with a random slot in 0..i.
        int[] arr = new int[n];
        for (int i = 0; i < n; i++)
        {
            arr[i] = i;
        }

        for (int i = n - 1; i > 0; i--)
        {
            // The integer Random.Range excludes its max, so i+1 lets slot i keep its own value.
            int randomPos = Random.Range(0, i + 1);
            if (randomPos != i)
            {
                int temp = arr[i];
                arr[i] = arr[randomPos];
                arr[randomPos] = temp;
            }
        }
        return arr;
    }

    /// <summary>
    /// Determines whether  probability is true.
    /// </summary>
    /// <returns><c>true</c> if is probability true; otherwise, <c>false</c>.</returns>
    /// <param name="p">The probability.</param>
    public static bool isProbabilityTrue(float p)
    {
        // Resolution is 1 percent. The roll is an integer 0..99, true when below p*100, so p=0.25
        // passes 25 of 100 rolls; p>=1 always passes and p<=0 never does.
        int x = 100;
        float bound = p * x;
        return Random.Range(0, x) < bound;
    }

    /// <summary>
    /// Gets the random by probalility.
    /// Note:sum of p must not be greater than 1.
    /// </summary>
    /// <returns>The random by probalility.</returns>
    /// <param name="p">An array of probability of each index.</param>
    public static int getRandomByProbalility(float[] p)
    {
        // Example: p={0.2,0.5,0.3} gives bounds 20 and 70, so rolls 0-19 pick 0, 20-69 pick 1, and
        // the rest pick 2. The last entry's own value is never read; it takes whatever remains.
        int x = 100;
        int randomVal = Random.Range(0, x);
        int bound = 0;
        for (int i = 0; i < p.Length - 1; i++)
        {
            bound += Mathf.RoundToInt(p[i] * x);
            if (randomVal < bound) return i;
        }
        return p.Length - 1;
    }

    /// <summary>
    /// Gets the index of the random by true of an array.
    /// </summary>
    /// <returns>The random index by true.</returns>
    /// <param name="l">A bool array.</param>
    public static int getRandomIndexByTrue(bool[] l)
    {
        // Picks uniformly among true entries. With no true entries the second loop matches nothing
        // and -1 is returned.
        int trueCounter = 0;
        for (int i = 0; i < l.Length; i++)
            if (l[i]) trueCounter++;
        int randomIndex = Random.Range(0, trueCounter);

        int counter = 0;
        for (int i = 0; i < l.Length; i++)
        {
            if (l[i])
            {
                if (counter == randomIndex) return i;
                counter++;
            }
        }
        return -1;
    }
    #endregion


    #region unit convert
    public static float yard2meter(float yard)
    {
        return yard * MathHelper.yard;
    }

    public static float meter2yard(float meter)
    {
        // Approximately the reciprocal of yard, about 1.0936.
        return meter * 1.0936f;
    }
    #endregion


    #region color
    /// <summary>
    /// Changes the alpha of color.
    /// </summary>
    /// <returns>The color.</returns>
    /// <param name="color">Color.</param>
    /// <param name="alpha">Alpha.</param>
    public static Color setAlpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
    #endregion

    #region geometry

    /// <summary>
    /// Convex-polygon test on x-z. pos must lie strictly right of every edge, wrapping from the
    /// last vertex to the first, so vertices go clockwise seen from above. Example:
    /// (0,0),(0,1),(1,1),(1,0) contains (0.5,0.5). Points on an edge return false.
    /// </summary>
    public static bool isPosInRectangle(Vector3 pos, Vector3[] vecs)
    {
        for (int i = 0; i < vecs.Length; i++)
        {
            if (i == vecs.Length - 1)
            {
                if (!MathHelper.isDirectionAtDirecitonRight(vecs[0] - vecs[i], pos - vecs[i])) return false;
            }
            else
            {
                if (!MathHelper.isDirectionAtDirecitonRight(vecs[i + 1] - vecs[i], pos - vecs[i])) return false;
            }
        }
        return true;
    }

    public static float pointToRayDistance(Vector3 rayStarPos, Vector3 rayDirection, Vector3 point)
    {
        // Perpendicular distance to the ray's line, |d|*sin(angle). Example: ray along +z from the
        // origin and point (3,0,4) give 5*(3/5)=3. Points behind the start are measured to the
        // extended line.
        float angle = Vector3.Angle(rayDirection, point - rayStarPos);
        float dist = Vector3.Distance(point, rayStarPos);

        return Mathf.Sin(angle * Mathf.Deg2Rad) * dist;
    }
    #endregion

    #region


    /// <summary>
    /// Dash target position is like hit position
    /// </summary>
    /// <returns>The dash target position.</returns>
    /// <param name="tackler">Tackler.</param>
    /// <param name="target">Target.</param>
    public static Vector3 getDashTargetPos(Player tackler, Player target, float dashSpeed)
    {
        return getHitPos(tackler.transform, target.transform, dashSpeed, target.speed, target.transform.forward);
    }

    /// <summary>
    /// Written by the Transform overload of getHitPos: cleared at the start of each call and set
    /// when a meeting point is found.
    /// </summary>
    public static bool canHit = false;
    public static Vector3 getHitTargetPos(Player me, Player target)
    {
        return getHitPos(me.transform, target.transform, me.speed, target.speed, target.transform.forward);
    }

    /// <summary>
    /// With D = me - target, k = speed_me/speed_target and s the distance the target travels along
    /// aircraftDirection, meeting requires (1-k*k)s*s - 2|D|cos(angle)s + |D|*|D| = 0. Roots are
    /// therefore distances along the direction, which callers pass as a unit vector such as
    /// transform.forward.
    /// </summary>
    public static Vector3 getHitPos(Transform me, Transform target, float speed_me, float speed_target, Vector3 aircraftDirection)
    {
        canHit = false;

        Vector3 res = target.position;
        // A near-zero chaser speed returns the current target position with canHit false.
        if (Mathf.Abs(speed_me) < 0.1f) return res;

        // A stationary target is treated as hittable where it stands.
        if (Mathf.Abs(speed_target) < 0.01f)
        {
            canHit = true;
            return target.position;
        }

        Vector3 DirectionTarget2Me = me.position - target.position;
        float angle = Vector3.Angle(DirectionTarget2Me, aircraftDirection);
        float lineTarget2Me = DirectionTarget2Me.magnitude;

        // Equal speeds make the quadratic term zero, leaving s = |D|/(2cos(angle)). A cosine at or
        // below zero means the target moves away, so there is no meeting.
        if (Mathf.Abs(speed_target - speed_me) < 0.01f)
        {
            if (Mathf.Cos(angle * Mathf.Deg2Rad) <= 0) return res;
            float unitTime = lineTarget2Me / (2 * (Mathf.Cos(angle * Mathf.Deg2Rad)));
            res = target.transform.position + aircraftDirection * unitTime;
            canHit = true;
            return res;
        }

        float a = 1 - Mathf.Pow(speed_me / speed_target, 2);
        float b = -(2 * lineTarget2Me * Mathf.Cos(angle * Mathf.Deg2Rad));
        float c = lineTarget2Me * lineTarget2Me;
        float judge = b * b - 4 * a * c;

        // No real root: the current target position is returned and canHit stays false.
        if (judge < 0)
        {
            if (GameController.isDebugLog)
                Debug.LogWarning("can't hit");
        }
        else
        {
            float temp = Mathf.Sqrt(judge);
            float x1 = (-b + temp) / (2 * a);
            float x2 = (-b - temp) / (2 * a);

            // Replaced by a non-negative root; with none, the current position is returned.
            float thatTime = 1.0f;

            // The smallest non-negative root is the earliest meeting. Example: target at the
            // origin moving +z at speed 1, chaser at (4,0,0) at speed 2: a=-3, b=0, c=16, roots
            // ±2.31, so the point is (0,0,2.31).
            if (x1 >= 0 && x2 >= 0)
            {
                if (x1 <= x2) thatTime = x1;
                else thatTime = x2;
            }
            else if (x1 >= 0)
            {
                thatTime = x1;
            }
            else if (x2 >= 0)
            {
                thatTime = x2;
            }
            else return res;

            res = target.position + aircraftDirection * thatTime;
            canHit = true;
        }

        return res;
    }

    /// <summary>
    /// Same solution, with the direction and speed taken from the target's velocity; it does not
    /// touch canHit.
    /// </summary>
    public static Vector3 getHitPos(Vector3 mePos, Vector3 targetPos, float speed_me, Vector3 velocity_target)
    {
        Vector3 res = targetPos;
        float speed_target = velocity_target.magnitude;
        if (Mathf.Abs(speed_me) < 0.1f) return res;

        if (Mathf.Abs(speed_target) < 0.01f)
        {
            return targetPos;
        }

        Vector3 DirectionTarget2Me = mePos - targetPos;
        Vector3 targetDirection = velocity_target.normalized;
        float angle = Vector3.Angle(DirectionTarget2Me, targetDirection);
        float lineTarget2Me = DirectionTarget2Me.magnitude;

        if (Mathf.Abs(speed_target - speed_me) < 0.01f)
        {
            if (Mathf.Cos(angle * Mathf.Deg2Rad) <= 0) return res;
            float unitTime = lineTarget2Me / (2 * (Mathf.Cos(angle * Mathf.Deg2Rad)));
            res = targetPos + targetDirection * unitTime;
            return res;
        }

        float a = 1 - Mathf.Pow(speed_me / speed_target, 2);
        float b = -(2 * lineTarget2Me * Mathf.Cos(angle * Mathf.Deg2Rad));
        float c = lineTarget2Me * lineTarget2Me;
        float judge = b * b - 4 * a * c;

        if (judge < 0)
        {
            if (GameController.isDebugLog)
                Debug.LogError("can't hit");
        }
        else
        {
            float temp = Mathf.Sqrt(judge);
            float x1 = (-b + temp) / (2 * a);
            float x2 = (-b - temp) / (2 * a);

            float thatTime = 1.0f;

            if (x1 >= 0 && x2 >= 0)
            {
                if (x1 <= x2) thatTime = x1;
                else thatTime = x2;
            }
            else if (x1 >= 0)
            {
                thatTime = x1;
            }
            else if (x2 >= 0)
            {
                thatTime = x2;
            }
            else return res;

            res = targetPos + targetDirection * thatTime;
        }

        return res;
    }
    #endregion
}
