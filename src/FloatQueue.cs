/*
 * Keeps the last length floats in a ring with a running sum, so each update gives a moving average
 * without re-summing. Slots start at zero, so early averages are pulled toward zero until the ring
 * fills; forceAvarageValue fills every slot to skip that.
 */
using UnityEngine;

/*
 * 保存float值的队列, 会根据长度自动生成平均值
 */
public class FloatQueue {
    public int length = 32;		// 队列长度

    // 队列中每个值
    private float[] values;

    // 队列和
    private float preAll;

    // 队列的局部引用指针
    private int index;

    // 队列中值的平均数
    public float avarageValue;

    public FloatQueue() {
        values = new float[length];
        clear();
    }

    public FloatQueue(int _length) {
        length = _length;
        values = new float[length];
        clear();
    }

    public void clear() {
        index = 0;
        // 重置所有值为0
        for (int i = 0; i < length; ++i) {
            values[i] = 0;
        }
        preAll = 0;
        avarageValue = 0;
    }

    public void forceAvarageValue(float _value) {
        for (int i = 0; i < length; ++i) {
            values[i] = _value;
        }
        avarageValue = _value;
        preAll = _value * length;
    }

    /*
     * 更新队列
     */
    public void updateQueue(float _value) {
        float next = values[index];	// 获取上一个值
        // The sum gains the new value and loses the one it overwrites: with length 4 holding 2s
        // the sum is 8, and pushing 6 gives 12, average 3.
        preAll += (_value - next);
        avarageValue = preAll / length;
        values[index] = _value;
        index = (++index) % length;	// 指针移向下一个值
    }
}
