/*
 * Stretches this object from one point to another as a line: it sits at the first point, looks at
 * the second and scales its local z by the distance between them. The ends come from
 * Postion1/Postion2 when both are set, and otherwise from the fixed vectors, each plus its offset.
 * FixedUpdate recomputes this every physics step.
 */
using UnityEngine;

public class LineEffect : MonoBehaviour {
	
	public Transform Point1;
	public Transform Point2;
	
	private Transform _Line;
	public Transform Postion1;
	public Transform Postion2;
	
	public Vector3 VectorPosition1;
	public Vector3 VectorPosition2;
	
	public Vector3 Offset1;
	public Vector3 Offset2;
	
	bool hasTransform = false;
	
	bool dead= false;
	
	public void Resize() {
		
		_Line = transform;
		if(Postion1 == null || Postion2 == null)
		{
			_Line.position = VectorPosition1+Offset1;
			_Line.LookAt(VectorPosition2+Offset2);
			// Length is the distance times 0.08, so points 10 apart give a z scale of 0.8.
			_Line.localScale = new Vector3(1.0f, 1.0f, Vector3.Distance(VectorPosition1,VectorPosition2)*0.08f);
		}
		else
		{
			ChangeScale();
			hasTransform = true;
		}
		
	}
	
	// Use this for initialization
	private void Start () {
		
		Resize();
	}
	
	private void ChangeScale()
	{
		
		Vector3 p1 = Postion1.position;
		p1 += Offset1;
		_Line.position = p1;
		Vector3 p2 = Postion2.position;
		p2 += Offset2;
		_Line.LookAt(p2);
		// Unlike the position and the aim, the length uses the transforms' positions without their
		// offsets.
		_Line.localScale = new Vector3(1.0f, 1.0f, Vector3.Distance(Postion1.position,Postion2.position)*0.08f);
	}
	
	private void ChangeScaleByVec()
	{
		
		_Line.position = VectorPosition1+Offset1;
		_Line.LookAt(VectorPosition2+Offset2);
		_Line.localScale = new Vector3(1.0f, 1.0f, Vector3.Distance(VectorPosition1,VectorPosition2)*0.08f);
	}
	
	private void FixedUpdate () {
		
		if(dead)
			return ;
				
		if(Postion1!=null&&Postion2!=null)
		{
			ChangeScale();
		}
		else
		{
			ChangeScaleByVec();
		}
		
		if(Point1!=null&&Postion1!=null)
		{
			// Postion1 is read here, so Point1 only follows while Postion1 is assigned.
			Point1.position = Postion1.position;
		}
		
		if(Point2!=null&&Postion2!=null)
		{
			Point2.position = Postion2.position;
		}
		
		// Once the line has started in transform mode, losing either end transform destroys the
		// whole line.
		if(hasTransform)
		{
			if(Postion1 == null || Postion2 == null)
			{
				Destroy(this.gameObject);
				dead = true;
			}
		}
		
	}
	
	
}
