/*
 * An axis-aligned rectangle stored as min and max bounds. It can be built as the unit square, from
 * explicit bounds, or from a center and size. The constructors do not check that min ≤ max.
 */
using UnityEngine;

public class Region
{
	public float xMin;// x最小
	public float yMin;// y最小
	public float xMax;// x最大
	public float yMax;// y最大

	// 构造函数
	public Region()
	{
		this.xMin = 0;
		this.yMin = 0;
		this.xMax = 1;
		this.yMax = 1;
	}

	// 构造函数
	public Region(float _xMin, float _yMin, float _xMax, float _yMax)
	{
		this.xMin = _xMin;
		this.yMin = _yMin;
		this.xMax = _xMax;
		this.yMax = _yMax;
	}

	public Region(Vector2 center, float width, float height)
	{
		// E.g. center (2,3), width 4, height 2 gives bounds (0,2)–(4,4).
		this.xMin = center.x - 0.5f * width;
		this.yMin = center.y - 0.5f * height;
		this.xMax = center.x + 0.5f * width;
		this.yMax = center.y + 0.5f * height; 
	}

	// 得到中心点
	public Vector2 getCenter()
	{
		// The center is the midpoint of each axis's bounds.
		return new Vector2(
			this.xMin + this.xMax,
			this.yMin + this.yMax) * 0.5f;
	}

	public float getWidth()
	{
		return this.xMax - this.xMin;
	}

	public float getHeight()
	{
		return this.yMax - this.yMin;
	}

	public void print()
	{
		Debug.Log("((" + this.xMin + ", " + this.yMin + "); (" + this.xMax + ", " + this.yMax + "))");
	}
}
