using UnityEngine;

public class TestDrawLine : MonoBehaviour {
	
	public Material mat;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnPostRender()
	{
		if (!mat)
		{
		    Debug.LogError("Please Assign a material on the inspector");
		    return;    
		}

		// LoadOrtho puts the vertices in viewport space, so 0 to 1 fills the screen.
		GL.PushMatrix();
	    mat.SetPass(0);
	    GL.LoadOrtho();
	    // A triangle strip of four vertices draws one quad.
	    GL.Begin(GL.TRIANGLE_STRIP);
	    GL.Color( new Color(0f, 0f, 0f, 1f) );
	    GL.Vertex3(0.5F,1F,0F); // First coord x,y
	    GL.Vertex3(0F,1F,0F); // second coord x,y
	    GL.Vertex3(0.5F,0.5F,0F);
		GL.Vertex3(0,0.5f,0);
	    GL.End();
		GL.PopMatrix();
	}
}
