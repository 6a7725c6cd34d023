/*
 * Manages two purchasable items. Owned counts live in GameData.itemCountList, while the active
 * flags and remaining time live in static arrays here. useItem spends one unit and starts the
 * item's effect. For slow motion that halves Time.timeScale and records the real start time, and
 * update must run every frame to count down five real seconds and then restore normal speed. Equip
 * flags are written to GameData and saved through its save methods.
 */
using UnityEngine;


#region type define
public class GameItem
{
    public enum Type
    {
        MORE_FANS,
        SLOW_MOTION,
    }

    /// <summary>
    /// Must equal the number of enum members and the length of the cost and description arrays,
    /// because every lookup indexes them with (int)Type.
    /// </summary>
    public const int ITEM_COUNT = 2;
    private const float TIME_SLOW_MOTION = 5f;
    #endregion


    #region data

    /// <summary>
    /// Indexed by enum value: MORE_FANS costs 4000 and SLOW_MOTION costs 2000.
    /// </summary>
    static int[] itemCostList = new int[]
    {
        4000, 2000
    };

    static string[] itemDesribeList = new string[] {
        "Multiply the fans.",

        "Slow down the \naction in 5s."
    };

    static float[] itemsReamianTime = new float[ITEM_COUNT];
    static bool[] itemsIsUsing = new bool[ITEM_COUNT];

    static float slowMotionStartTime;

    #endregion


    #region 

    public static void update()
    {
        if (itemsIsUsing[(int)Type.SLOW_MOTION])
        {
            // Real time is used because Time.time is scaled and would stretch the five seconds to
            // ten at timeScale 0.5. Example: started at 100.0, at 103.0 the remaining time is 2
            // and remainPercent gives 0.4; after 105.0 the effect exits.
            if (Time.realtimeSinceStartup - slowMotionStartTime > TIME_SLOW_MOTION)
            {
                itemsReamianTime[(int)Type.SLOW_MOTION] = 0;
                onUseItemExit(Type.SLOW_MOTION);
            }
            else
            {
                itemsReamianTime[(int)Type.SLOW_MOTION] = TIME_SLOW_MOTION - (Time.realtimeSinceStartup - slowMotionStartTime);
            }
        }
    }

    public static void reset()
    {
        for (int i = 0; i < itemsReamianTime.Length; i++)
        {
            itemsReamianTime[i] = 0;
            itemsIsUsing[i] = false;
        }
    }

    /// <summary>
    /// No cost or sign check is made here; the new owned total is returned.
    /// </summary>
    public static int buyItem(Type type, int count)
    {
        GameData.itemCountList[(int)type] += count;
        return GameData.itemCountList[(int)type];
    }

    public static bool hasItem(Type type)
    {
        // Any nonzero count, even a negative one, counts as owning the item.
        return GameData.itemCountList[(int)type] != 0;
    }

    public static int getItemAmounts(Type type)
    {
        return GameData.itemCountList[(int)type];
    }

    public static void useItem(Type type)
    {
        int index = (int)type;
        // Does nothing when none is owned, so the count is only reduced when an effect actually
        // starts.
        if (GameData.itemCountList[index] < 1) return;
        GameData.itemCountList[index]--;
        // Using slow motion while it is already active restarts the full five seconds, because the
        // start time is overwritten.
        onUseItemEnter(type);
    }

    public static void forceStopUseItem(Type type)
    {
        // Runs the exit effect whether or not the item was active; for slow motion this sets
        // timeScale back to 1.
        itemsReamianTime[(int)type] = 0;
        onUseItemExit(type);
    }

    public static void equipItem(Type type)
    {
        switch (type)
        {
            case Type.MORE_FANS:
                GameData.isMultFanEquiped = true;
                GameData.saveIsMultFanEquiped();
                break;

            case Type.SLOW_MOTION:
                GameData.isSlowMotionEquiped = true;
                GameData.saveIsSlowMotionEquiped();
                break;
        }
    }

    public static void unequipItem(Type type)
    {
        switch (type)
        {
            case Type.MORE_FANS:
                GameData.isMultFanEquiped = false;
                GameData.saveIsMultFanEquiped();
                break;
            case Type.SLOW_MOTION:
                GameData.isSlowMotionEquiped = false;
                GameData.saveIsSlowMotionEquiped();
                break;
        }
    }


    public static bool isItemEquiped(Type type)
    {
        switch (type)
        {
            case Type.MORE_FANS:
                return GameData.isMultFanEquiped;

            case Type.SLOW_MOTION:
                return GameData.isSlowMotionEquiped;
        }
        return false;
    }

    public static bool isItemUsing(Type type)
    {
        return itemsIsUsing[(int)type];
    }

    /// <summary>
    /// Fraction of slow motion left, from 1 down to 0; MORE_FANS has no timer and always reports 0.
    /// </summary>
    public static float remainPercent(Type type)
    {
        if (type == Type.SLOW_MOTION)
        {
            return itemsReamianTime[(int)type] / TIME_SLOW_MOTION;
        }
        return 0;
    }

    /// <summary>
    /// MORE_FANS only sets its active flag here; having no timer, it stays active until
    /// forceStopUseItem or reset.
    /// </summary>
    private static void onUseItemEnter(Type type)
    {
        int index = (int)type;
        itemsIsUsing[index] = true;
        #region use effect
        switch (type)
        {
            case Type.SLOW_MOTION:
                itemsReamianTime[index] = TIME_SLOW_MOTION;
                slowMotionStartTime = Time.realtimeSinceStartup;
                Time.timeScale = 0.5f;
                break;
        }
        #endregion
    }

    private static void onUseItemExit(Type type)
    {
        itemsIsUsing[(int)type] = false;
        #region exit effect
        switch (type)
        {
            case Type.SLOW_MOTION:
                Time.timeScale = 1;
                break;
        }
        #endregion
    }

    #endregion


    #region API
    public static int getItemCost(Type type)
    {
        return itemCostList[(int)type];
    }

    public static string getItemDescribe(Type type)
    {
        return itemDesribeList[(int)type];
    }
    #endregion
}
