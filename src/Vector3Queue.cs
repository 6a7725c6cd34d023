/*
 * Vector3 counterpart of the float moving average: a fixed ring of recent vectors and their
 * running sum, updated in constant time, with each component averaged independently.
 */
using UnityEngine;

/*
 * 保存Vector3值的队列, 会根据长度自动生成平均值
 */
public class Vector3Queue {
    public int length = 32;		// 队列长度

    // 队列中每个值
    private Vector3[] values;

    // 队列和
    private Vector3 preAll;

    // 队列的局部引用指针
    private int index;

    // 队列中值的平均数
    public Vector3 avarageValue;

    public Vector3Queue() {
        values = new Vector3[length];
        clear();
    }

    public Vector3Queue(int _length) {
        length = _length;
        values = new Vector3[length];
        clear();
    }

    public void clear() {
        index = 0;
        // 重置所有值为0
        for (int i = 0; i < length; ++i) {
            values[i] = Vector3.zero;
        }
        preAll = Vector3.zero;
        avarageValue = Vector3.zero;
    }

    public void forceAvarageValue(Vector3 _value) {
        for (int i = 0; i < length; ++i) {
            values[i] = _value;
        }
        avarageValue = _value;
        preAll = _value * length;
    }

    /*
     * 更新队列
     */
    public void updateQueue(Vector3 _value) {
        Vector3 next = values[index];	// 获取上一个值
        preAll += (_value - next);
        // Divides by length, not by the count pushed: after clear, three pushes of (3,0,0) into 32
        // slots average about (0.28,0,0).
        avarageValue = preAll / length;
        values[index] = _value;
        // Wraps to 0 after the last slot, so the oldest value is overwritten next.
        index = (++index) % length;	// 指针移向下一个值
    }
}
