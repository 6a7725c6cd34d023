/*
 * Builds a flat mesh for a polyline of the given width. Each key point in linePoints gets a right
 * and a left vertex, consecutive pairs are joined by two triangles, and an arrow or a rectangular
 * shield head is appended past the last point. Start runs once, so linePoints must be set before
 * it and must hold at least two points, because the first and last points read a neighbour. Inner
 * joints use mitred corners so each side stays half the width from both segments.
 */
using UnityEngine;

public class PathLine : MonoBehaviour {
	
	public float width = 0.5f;
	public PathHeadType headType;
	
	/// <summary>
	/// These are the extra vertices appended after the body: three for the arrow triangle and four
	/// for the shield quad.
	/// </summary>
	private const int arrowHeadVerCount = 3;
	private const int shieldHeadVerCount = 4;
	/// <summary>
	/// 折线的关键点
	/// </summary>
	public Vector2[] linePoints;
	
	private Vector2[] lineSideVerticals;
	
	private int[] veticalIndexs ;
	
	void Start () {
		lineSideVerticals = getLineSideVerticals(linePoints, width/2);
		veticalIndexs = getVerticalIndexs(lineSideVerticals);
		
		Mesh mesh = new Mesh();
		this.GetComponent<MeshFilter>().mesh = mesh;
		
		Vector3[] verticals = new Vector3[lineSideVerticals.Length];
		for(int i=0;i<verticals.Length;i++){
			
			verticals[i] = MathHelper.vector2To3(lineSideVerticals[i])	;
		}
		
		mesh.vertices = verticals;
		mesh.triangles = veticalIndexs;
	}
	/// <summary>
	/// Gets the line side verticals.
	/// </summary>
	/// <returns>The line side verticals.</returns>
	/// <param name="midVerticals">Mid vericals.</param>
	/// <param name="halfWidth">Half width.</param>
	private Vector2[] getLineSideVerticals(Vector2[] midVerticals, float halfWidth){
		// Example with points (0,0),(0,1), halfWidth 0.25 and an arrow head: the right normal is
		// (1,0), so slots 0,1 are (0.25,0),(-0.25,0) and slots 2,3 are (0.25,1),(-0.25,1). The
		// wings are (1.25,1),(-1.25,1) and the tip is (0,1)+(0,1)*1.75=(0,2.75).
		Vector2[] verticals;
		if(headType==PathHeadType.ARROW){
			verticals=new Vector2[midVerticals.Length*2 + arrowHeadVerCount];
		} else {
			verticals=new Vector2[midVerticals.Length*2 + shieldHeadVerCount];
		}
		
		for(int i=0;i<midVerticals.Length;i++){
			if(i==0){
				Vector2 rightNormal=getRightNormal(midVerticals[i+1]-midVerticals[i]); 
				verticals[2*i]=midVerticals[i] + rightNormal*halfWidth;
				verticals[2*i+1]=midVerticals[i] - rightNormal*halfWidth;
			} else if(i==(midVerticals.Length-1)){
				Vector2 rightNormal=getRightNormal(midVerticals[i]-midVerticals[i-1]);
				verticals[2*i]=midVerticals[i] + rightNormal*halfWidth;
				verticals[2*i+1]=midVerticals[i] - rightNormal*halfWidth;
				if(headType==PathHeadType.ARROW){
					verticals[verticals.Length-3]=midVerticals[i] + rightNormal*halfWidth*5;
					verticals[verticals.Length-2]=midVerticals[i] - rightNormal*halfWidth*5;
					verticals[verticals.Length-1]=midVerticals[i] + (midVerticals[i]-midVerticals[i-1]).normalized*(halfWidth*7);
				} else {
					verticals[verticals.Length-4]=midVerticals[i] + rightNormal*halfWidth*5;
					verticals[verticals.Length-3]=midVerticals[i] - rightNormal*halfWidth*5;
					Vector2 direction = (midVerticals[i]-midVerticals[i-1]).normalized;
					// The far edge is the wing edge pushed two half-widths along the last segment,
					// which gives the order right wing, left wing, left far, right far.
					verticals[verticals.Length-2]=verticals[verticals.Length-3] + direction*halfWidth*2;
					verticals[verticals.Length-1]=verticals[verticals.Length-4] + direction*halfWidth*2;
				}
			} else {
				Vector2 preVec=midVerticals[i-1]-midVerticals[i];
				Vector2 backVec=midVerticals[i+1]-midVerticals[i];
				Vector2 midVec=(preVec.normalized + backVec.normalized).normalized;
				float angle=Vector2.Angle(preVec, backVec);
				// This is the mitre length, halfWidth divided by the sine of half the joint angle.
				// A 90 degree corner with halfWidth 0.25 puts each vertex 0.25/0.707≈0.354 from
				// the point along the bisector.
				float radio=halfWidth/Mathf.Sin(angle*0.5f*Mathf.Deg2Rad);
				Vector2 vertical1=midVerticals[i] + midVec*radio;
				Vector2 vertical2=midVerticals[i] - midVec*radio;
				//根据点相对射线是左还是右，设置相应的点顺序
				if(isDirectionAtDirecitonRight(backVec, vertical1-midVerticals[i])){
					verticals[2*i]=vertical1;
					verticals[2*i+1]=vertical2;
				} else {
					verticals[2*i]=vertical2;
					verticals[2*i+1]=vertical1;
				}
			}
		}
		return verticals;
	}
	
	private int[] getVerticalIndexs(Vector2[] verticals){
		int tailOffset=0;
		if(headType==PathHeadType.ARROW){
			tailOffset=arrowHeadVerCount;
		} else {
			tailOffset=shieldHeadVerCount;
		}
		int[] indexs;
		if(headType==PathHeadType.ARROW){
			indexs=new int[((verticals.Length/2-1))*6+3];
		} else {
			indexs=new int[((verticals.Length/2-1))*6+6];
			
		}
		int count=0;
		// Each pass covers the quad between pairs (i,i+1) and (i+2,i+3) with triangles (i,i+1,i+3)
		// and (i,i+3,i+2). The bound stops before the head vertices.
		for(int i=0;i<(verticals.Length-3-tailOffset);i+=2){
			indexs[count++]=i;
			indexs[count++]=i+1;
			indexs[count++]=i+3;
			indexs[count++]=i;
			indexs[count++]=i+3;
			indexs[count++]=i+2;
		} 
		if(headType==PathHeadType.ARROW){
			// The arrow head is one triangle: right wing, left wing and tip.
			indexs[indexs.Length-3]=verticals.Length-3;
			indexs[indexs.Length-2]=verticals.Length-2;
			indexs[indexs.Length-1]=verticals.Length-1;
		} else {
			// The shield head is two triangles over its four vertices, sharing the right wing and
			// the left far vertex.
			indexs[indexs.Length-6]=verticals.Length-4;
			indexs[indexs.Length-5]=verticals.Length-3;
			indexs[indexs.Length-4]=verticals.Length-2;
			indexs[indexs.Length-3]=verticals.Length-4;
			indexs[indexs.Length-2]=verticals.Length-2;
			indexs[indexs.Length-1]=verticals.Length-1;
		}
		return indexs;
	}
	/// <summary>
	/// 计算右法线
	/// </summary>
	/// <returns>The right normal.</returns>
	/// <param name="vec">Vec.</param>
	private static Vector2 getRightNormal(Vector2 vec){
		// Rotates a quarter turn clockwise and normalizes, so (0,1) gives (1,0).
		return new Vector2(vec.y, -vec.x).normalized;
	}
	/// <summary>
	/// 判断一个方向是否相对于另一个方向是向右或者是向左的
	/// </summary>
	/// <returns><c>true</c>, if direciton at direciton right was ised, <c>false</c> otherwise.</returns>
	/// <param name="me">Me.</param>
	/// <param name="other">Other.</param>
	private static bool isDirectionAtDirecitonRight(Vector2 me, Vector2 other){
		Vector2 rightNormal=new Vector2(me.y, -me.x);
		if(Vector2.Dot(rightNormal, other) >0 ){
			return true;
		}
		return false;
	}
	/// <summary>
	/// Draws the body triangles in immediate-mode GL with the same winding as getVerticalIndexs,
	/// without a head.
	/// </summary>
	private void drawLine(Vector2[] verticals){
		for(int i=0;i<(verticals.Length-3);i+=2){
			GL.Begin(GL.TRIANGLES);
			GL.Vertex(verticals[i]);
			GL.Vertex(verticals[i+1]);
			GL.Vertex(verticals[i+3]);
			GL.End();
			
			GL.Begin(GL.TRIANGLES);
			GL.Vertex(verticals[i]);
			GL.Vertex(verticals[i+3]);
			GL.Vertex(verticals[i+2]);
			GL.End();
		}
	}
}
