/*
 * Builds a ribbon-shaped trail by overwriting the vertices, triangles, UVs and colors of another
 * object's mesh. InitTrail must run first. It sizes the arrays as two equal rows, builds the
 * triangle strip and reads the mesh's UV range before replacing it. AddPoint stores positions
 * relative to the first point. Each frame UpdateTrail drops expired or fading points, offsets
 * every point sideways into the two rows by an interpolated thickness, and uploads the arrays when
 * something changed. FadeOut, ClearPoint and ForceChangePointCount shrink the shared point and
 * length lists from the oldest end.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailSprite : MonoBehaviour{

	/// <summary>
	/// UpdateTrail does nothing while this is null, so nothing draws before InitTrail.
	/// </summary>
	private GameObject trailObj;
	/// <summary>
	/// Oldest first. Key is the offset from trailBasePos with z zeroed, and Value is the MTime.time
	/// it was added, so times rise along the list.
	/// </summary>
	private List<KeyValuePair<Vector3, float>> trailPoints = new List<KeyValuePair<Vector3, float>>();
	/// <summary>
	/// Runs parallel to trailPoints and holds the cumulative path length at each point, so
	/// trailTotalLength minus the first entry is the visible length. For example, [0, 3, 7] with
	/// total 7 gives 7, and after dropping the first entry it gives 4.
	/// </summary>
	private List<float> trailLengh = new List<float>();
	private Vector3 trailBasePos;
	private float startThickness = 10.0f;
	private float endThickness = 10.0f;
	private float startAlpha = 1.0f;
	private float endAlpha = 1.0f;
	private Vector3[] trailVertex = null;
	private Vector2[] trailUV = null;
	private Color[] trailColor = null;
	private Color32[] trailColor32 = null;
	/// <summary>
	/// These start at 999 and -1 so the first mesh UV read in InitTrail replaces both.
	/// </summary>
	private Vector2 trailMinUV;
	private Vector2 trailMaxUV;
	private float trailTotalLength= 0.0f;
	private float lastAddTrailPointTime= 0.0f;
	private bool bChanged = false;
	private bool bApplyThickness= false;
	private bool bApplyAlpha= false;
	private bool uvDirHor = true;
	private float lastDepth = 0.0f;
	/// <summary>
	/// A negative value in this field and the three below means the feature is off.
	/// </summary>
	private float fadeOutTime = -1.0f;
	private float fadeOutEndTime = -1.0f;
	private int fadeOutPointCount = 0;
	private float maxLength = -1.0f;
	private float minTotalLengthForUV = -1.0f;
	private float pointLifeTime = -1.0f;
	private bool checkMaxCount = false;


	private void Start()
	{
	}

	private void Update()
	{
		UpdateTrail();
	}

	public void InitTrail(int trailVertexCount, GameObject trailGameObject, bool applyThickness, bool applyAlpha, float _startThickness, float _endThickness, float _startAlpha, float _endAlpha, float _maxLength, float _pointLifeTime = -1.0f)
	{
		trailObj = trailGameObject;
		bApplyThickness = applyThickness;
		bApplyAlpha = applyAlpha;

		startThickness = _startThickness;
		endThickness = _endThickness;
		startAlpha = _startAlpha;
		endAlpha = _endAlpha;

		maxLength = _maxLength;
		pointLifeTime = _pointLifeTime;

		// Slot i holds one side of point i and slot i + vertexCount/2 holds the other, so
		// vertexCount must be even.
		int vertexCount = trailVertexCount;
		MeshFilter meshFilter = trailObj.GetComponent<MeshFilter>();

		this.trailVertex = new Vector3[vertexCount];
		this.trailUV= new Vector2[vertexCount];
		this.trailColor = new Color[vertexCount];
		this.trailColor32 = new Color32[vertexCount];
		// There is one quad per neighbouring pair of points, with two triangles each. For example,
		// vertexCount 10 gives 5 points per row, 4 quads and 24 indices.
		int[] triangles = new int[(vertexCount-2)*3];
		for( int i=0; i<((vertexCount-2)/2); i++)
		{
			triangles[i*6 +0] = i;
			triangles[i*6 +1] = i + vertexCount/2;
			triangles[i*6 +2] = i + vertexCount/2 +1;
			triangles[i*6 +3] = i;
			triangles[i*6 +4] = i + vertexCount/2 +1;
			triangles[i*6 +5] = i +1;
			
		}

		trailMinUV = new Vector2(999.0f, 999.0f);
		trailMaxUV = new Vector2(-1.0f, -1.0f);
		for( int i=0; i<meshFilter.mesh.uv.Length; i++)
		{
			trailMinUV.x = Mathf.Min(trailMinUV.x, meshFilter.mesh.uv[i].x);
			trailMinUV.y = Mathf.Min(trailMinUV.y, meshFilter.mesh.uv[i].y);
			trailMaxUV.x = Mathf.Max(trailMaxUV.x, meshFilter.mesh.uv[i].x);
			trailMaxUV.y = Mathf.Max(trailMaxUV.y, meshFilter.mesh.uv[i].y);
		}
		// On a four-UV quad, differing x on the first two UVs means the texture is stretched along
		// u; otherwise it is stretched along v.
		if( meshFilter.mesh.uv.Length == 4 )
		{
			if( meshFilter.mesh.uv[0].x != meshFilter.mesh.uv[1].x )
			{
				uvDirHor = true;
			}
			else
			{
				uvDirHor = false;
			}
		}

		// Vertices are assigned before triangles so the new indices refer to vertices that exist.
		meshFilter.mesh.vertices = trailVertex;
		meshFilter.mesh.triangles = triangles;
		meshFilter.mesh.uv = trailUV;
		for( int i=0; i<vertexCount; i++)
		{
			trailColor[i] =  new Color(1.0f, 1.0f, 1.0f, 1.0f);
			trailColor32[i] =  new Color32(255, 255, 255, 255);
		}
		meshFilter.mesh.colors = trailColor;
		meshFilter.mesh.colors32 = trailColor32;
	}

	/// <summary>
	/// The new values are used on every rebuild but reach the mesh only on the next upload, when
	/// points change or a fade runs.
	/// </summary>
	public void SetTickness(float _startThickness, float _endThickness)
	{
		this.startThickness = _startThickness;
		this.endThickness = _endThickness;
	}

	public float GetEndTickness()
	{
		return endThickness;
	}

	public void ChangeColor(Color rgb)
	{
		if( this.trailColor == null || trailColor.Length <= 0)
			return;

		// Comparing against the first vertex's own alpha means only an RGB change triggers the
		// rewrite.
		rgb.a = trailColor[0].a;
		if( rgb == trailColor[0] )
			return;

		// Scaling to bytes truncates, so 0.5 gives 127.
		Color32 colorRGB = new Color32((byte)(rgb.r*255), (byte)(rgb.g*255), (byte)(rgb.b*255), 255);
		MeshFilter meshFilter = trailObj.GetComponent<MeshFilter>();
		for( int i=0; i<meshFilter.mesh.colors.Length && i<trailColor.Length; i++)
		{
			// Each vertex keeps its alpha, so fades and alpha gradients survive the tint.
			rgb.a = trailColor[i].a;
			this.trailColor[i] = rgb;
			meshFilter.mesh.colors[i] = rgb;

			colorRGB.a = trailColor32[i].a;
			this.trailColor32[i] = colorRGB;
			meshFilter.mesh.colors32[i] = colorRGB;
		}
		meshFilter.mesh.colors = trailColor;
		meshFilter.mesh.colors32 = trailColor32;
	}

	public Color GetTrailColor()
	{
		if( this.trailColor == null || trailColor.Length <= 0)
			return Color.white;
		
		return trailColor[0];
	}

	private void UpdateTrail()
	{
		if( trailObj == null)
			return;

		// A direction needs two points, so a shorter trail hides the object.
		if( trailPoints.Count <= 1 )
		{
			trailObj.SetActive(false);
			return;
		}

		trailObj.SetActive( true );

		// This is the number of points one row holds; points beyond it are not drawn.
		int maxPointCount = trailVertex.Length /2;

		float curLength = 0.0f;
		Vector3 leftPoint = Vector3.zero;
		Vector3 rightPoint = Vector3.zero;

		// Points are relative to trailBasePos, so the object is moved there and given the depth of
		// the last added point.
		trailObj.transform.localPosition = new Vector3(trailBasePos.x, trailBasePos.y, lastDepth);

		float fadeOutRate = 1.0f;

		if( fadeOutTime >= 0.0f )
		{
			// The rate falls from 1 to 0 over fadeOutTime, and the point count shrinks with it
			// from the oldest end while keeping at least two. For example, 10 points at rate 0.5
			// leave 5.
			fadeOutRate = Mathf.Max(0.0f, (fadeOutEndTime - MTime.time) / fadeOutTime);
			int fadeOutCount = (int)(fadeOutRate * fadeOutPointCount);
			while( trailPoints.Count > 2 && trailPoints.Count > fadeOutCount)
			{
				trailPoints.RemoveAt(0);
				trailLengh.RemoveAt(0);
			}

			// At zero the trail is emptied and the fade cancelled; the next Update then hides the
			// object.
			if( fadeOutRate <= 0.0f )
			{
				ClearPoint();
				return;
			}
		}

		if( pointLifeTime >= 0.0f)
		{
			// Times rise along the list, so removal stops at the first live point. The i--
			// rechecks the slot the removal shifted into place.
			for(int i=0; i<trailPoints.Count; i++)
			{
				if( trailPoints[i].Value + pointLifeTime < MTime.time)
				{
					trailPoints.RemoveAt(i);
					trailLengh.RemoveAt(i);
					i--;
					bChanged = true;
				}
				else
					break;
			}
		}

		if( trailPoints.Count <= 1)
		{
			trailObj.SetActive(false);
			return;
		}

		// The visible path length is used to spread the texture along the trail.
		float remainLength = trailTotalLength - trailLengh[0];
		int usePointCount = Mathf.Min(maxPointCount, trailPoints.Count);
		int index = 0;
		for(index=0; index<trailPoints.Count && index < maxPointCount; index++)
		{
			// 시작점
			if( index == 0)
			{
				Vector3 curPoint = trailPoints[index].Key;
				Vector3 nextPoint = trailPoints[index+1].Key;
				// The side vector is the first segment turned 90 degrees in the XY plane.
				Vector3 direct = Vector3.Cross(new Vector3(0.0f, 0.0f, 1.0f), nextPoint - curPoint).normalized;

				trailVertex[index] =  curPoint + direct * startThickness;
				trailVertex[index + maxPointCount] = curPoint - direct * startThickness;

				if( uvDirHor)
				{
					trailUV[index] = new Vector2(trailMinUV.x, trailMaxUV.y);
					trailUV[index + maxPointCount] = new Vector2(trailMinUV.x, trailMinUV.y);
				}
				else
				{
					trailUV[index] = new Vector2(trailMinUV.x, trailMinUV.y);
					trailUV[index + maxPointCount] = new Vector2(trailMaxUV.x, trailMinUV.y);
				}

				if( bApplyAlpha)
				{
					trailColor[index].a = startAlpha * fadeOutRate;
					trailColor[index + maxPointCount].a = trailColor[index].a;
					trailColor32[index].a = (byte)(255.0f * startAlpha);
					trailColor32[index + maxPointCount].a = trailColor32[index].a;
				}
			}
			// 끝점이거나 최대점.
			else if( index == (trailPoints.Count -1) || index == (maxPointCount-1))
			{
				// The last drawn point uses its incoming segment and endThickness, and its two
				// vertices are kept to fill unused slots.
				Vector3 curPoint = trailPoints[index-1].Key;
				Vector3 nextPoint = trailPoints[index].Key;
				Vector3 direct = Vector3.Cross(new Vector3(0.0f, 0.0f, 1.0f), nextPoint - curPoint).normalized;

				trailVertex[index] =  nextPoint + direct * endThickness;
				trailVertex[index + maxPointCount] = nextPoint - direct * endThickness;
				leftPoint = trailVertex[index];
				rightPoint = trailVertex[index + maxPointCount];

				curLength += Vector3.Distance(nextPoint, curPoint);
				if( minTotalLengthForUV >= 0.0f)
				{
					// A minimum length makes a short trail cover only part of the texture. For
					// example, remainLength 4 with a minimum of 10 ends at 40% of the range;
					// without a minimum the end gets the full range.
					float use = Mathf.Max(remainLength, minTotalLengthForUV);

					if( uvDirHor )
					{
						trailUV[index] = new Vector2(trailMinUV.x + (trailMaxUV.x - trailMinUV.x) *  curLength / use, trailMaxUV.y);
						trailUV[index + maxPointCount] = new Vector2(trailMinUV.x + (trailMaxUV.x - trailMinUV.x) *  curLength / use,trailMinUV.y );
					}
					else
					{
						trailUV[index] = new Vector2(trailMinUV.x, trailMinUV.y + (trailMaxUV.y - trailMinUV.y) *  curLength / use);
						trailUV[index + maxPointCount] = new Vector2(trailMaxUV.x, trailMinUV.y + (trailMaxUV.y - trailMinUV.y) *  curLength / use );
					}
				}
				else if( uvDirHor )
				{
					trailUV[index] = new Vector2(trailMaxUV.x, trailMaxUV.y);
					trailUV[index + maxPointCount] = new Vector2(trailMaxUV.x, trailMinUV.y);
				}
				else
				{
					trailUV[index] = new Vector2(trailMinUV.x, trailMaxUV.y);
					trailUV[index + maxPointCount] = new Vector2(trailMaxUV.x, trailMaxUV.y);
				}
				if( bApplyAlpha)
				{
					trailColor[index].a = endAlpha * fadeOutRate;
					trailColor[index + maxPointCount].a = trailColor[index].a;
					trailColor32[index].a = (byte)(255.0f * endAlpha);
					trailColor32[index + maxPointCount].a = trailColor32[index].a;
				}
			}
			else
			{
				Vector3 beforePoint = trailPoints[index-1].Key;
				Vector3 curPoint = trailPoints[index].Key;
				Vector3 nextPoint = trailPoints[index+1].Key;

				float use = remainLength;
				if( minTotalLengthForUV >= 0.0f)
				{
					use = Mathf.Max(remainLength, minTotalLengthForUV);
				}
					
					
					
					// The sum of the unit vectors to both neighbours bisects the corner. On a
					// straight line that sum is zero, so the chord's perpendicular is used
					// instead.
					Vector3 direct = (beforePoint - curPoint).normalized;
					Vector3 direct2 = (nextPoint - curPoint).normalized;
					Vector3 tangent = Vector3.Cross(nextPoint-beforePoint, new Vector3(0.0f, 0.0f, 1.0f)).normalized;
					
					float reversal = 1.0f;
					
					Vector3 add = (direct + direct2).normalized;
					if( add == Vector3.zero)
						add = tangent;
					
					// The tangent uses the opposite cross order from the end points. Flipping when
					// add points along it keeps every first-row vertex on the same side as the
					// ends, so the strip does not twist.
					if( Vector3.Dot(add, tangent) >= 0.0f )
						reversal = -1.0f;
					
					// For example, start 10, end 2, usePointCount 5 and index 2 give 10 - 8 * 0.4
					// = 6.8.
					float thickness = startThickness + (endThickness - startThickness) * index / (float)usePointCount;
					
					trailVertex[index] =  curPoint + add * thickness * reversal;
					trailVertex[index + maxPointCount] = curPoint - add * thickness * reversal;
					
					
					// curLength accumulates the path up to this point, so the UV grows with
					// distance rather than with point count.
					curLength += Vector3.Distance(curPoint, beforePoint);
					if( uvDirHor )
					{
						trailUV[index] = new Vector2(trailMinUV.x + (trailMaxUV.x - trailMinUV.x) * curLength / use, trailMaxUV.y);
						trailUV[index + maxPointCount] = new Vector2(trailMinUV.x + (trailMaxUV.x - trailMinUV.x) * curLength / use,trailMinUV.y );
					}
					else
					{
						trailUV[index] = new Vector2(trailMinUV.x,  trailMinUV.y + (trailMaxUV.y - trailMinUV.y) * curLength / use);
						trailUV[index + maxPointCount] = new Vector2(trailMaxUV.x, trailMinUV.y + (trailMaxUV.y - trailMinUV.y) * curLength / use );
					}
					
					if( bApplyAlpha)
					{
						trailColor[index].a = (startAlpha + (endAlpha - startAlpha) * index / (float)usePointCount) * fadeOutRate;
						trailColor[index + maxPointCount].a = trailColor[index].a;
						trailColor32[index].a = (byte)(255.0f * trailColor[index].a);
						trailColor32[index + maxPointCount].a = trailColor32[index].a;
					}

			}


		}

		// Unused slots collapse onto the final end vertices, which makes their quads zero-area.
		for( int i=index; i<maxPointCount; i++)
		{
			trailVertex[i] = leftPoint;
			trailVertex[i + maxPointCount] = rightPoint;

			if( uvDirHor )
			{
				trailUV[i] = new Vector2(trailMaxUV.x, trailMinUV.y);
				trailUV[i + maxPointCount] = new Vector2(trailMaxUV.x, trailMaxUV.y);
			}
			else
			{
				trailUV[i] =  new Vector2(trailMaxUV.x, trailMinUV.y);
				trailUV[i + maxPointCount] = new Vector2(trailMaxUV.x, trailMaxUV.y);
			}
		}

		// Arrays are rebuilt every frame but uploaded only when points changed or a fade runs.
		// RecalculateBounds keeps the mesh bounds matching the new shape.
		if( bChanged || fadeOutTime >= 0.0f )
		{
			bChanged = false;
			MeshFilter meshFilter = trailObj.GetComponent<MeshFilter>();
			meshFilter.mesh.vertices = trailVertex;
			meshFilter.mesh.uv = trailUV;
			meshFilter.mesh.RecalculateBounds();

			if( bApplyAlpha )
			{
				meshFilter.mesh.colors = trailColor;
				meshFilter.mesh.colors32 = trailColor32;
			}
		}
	}

	public bool AddPoint(Vector3 addPoint, bool checkFadeOut)
	{
		int maxPointCount = trailVertex.Length /2;
		// With the check on, a full trail refuses the point instead of dropping its oldest one.
		if( checkMaxCount )
		{
			if(trailPoints.Count >= maxPointCount)
			{
				return false;
			}
		}

		// With checkFadeOut true, a running fade is cancelled and the trail restarts empty. With
		// false, the point is added only while a fade is running.
		if( checkFadeOut && fadeOutTime >= 0.0f)
		{
			ClearPoint();
		}
		else if( checkFadeOut == false && fadeOutTime < 0.0f)
		{
			return false;
		}

		// Depth is applied through the object's position, so the points stay in the z = 0 plane
		// that the side vectors assume.
		lastDepth = addPoint.z;
		addPoint.z = 0.0f;
		// The first point becomes the origin, and trailBasePos stays there until the trail is
		// emptied.
		if( trailPoints.Count == 0)
		{
			lastAddTrailPointTime = MTime.time;
			trailTotalLength = 0.0f;
			trailPoints.Add(new KeyValuePair<Vector3, float>(Vector3.zero, MTime.time));
			trailLengh.Add(0.0f);
			trailBasePos = addPoint;
		}
		else if( lastAddTrailPointTime < MTime.time && trailPoints.Count >0 )
		{
			// At most one point is added per MTime.time value, and none at the last position; such
			// calls still return true.
			if( trailPoints[trailPoints.Count - 1 ].Key != addPoint - trailBasePos)
			{
				lastAddTrailPointTime = MTime.time;
				trailPoints.Add(new KeyValuePair<Vector3, float>(addPoint - trailBasePos, MTime.time));
				trailTotalLength +=  Vector3.Distance( trailPoints[trailPoints.Count - 1 ].Key, trailPoints[trailPoints.Count - 2 ].Key);
				trailLengh.Add(trailTotalLength);
				if( trailPoints.Count > maxPointCount)
				{
					trailPoints.RemoveAt(0);
					trailLengh.RemoveAt(0);
				}
				bChanged = true;

				if( maxLength >= 0.0f )
				{
					// For example, lengths [0, 3, 7] with maxLength 5 drop the first point and
					// stop at a visible length of 4.
					while( trailLengh.Count > 0 && ( (trailTotalLength - trailLengh[0]) > maxLength ))
					{
						trailPoints.RemoveAt(0);
						trailLengh.RemoveAt(0);
					}
					
				}
			}
		}
		return true;
	}

	public void ClearPoint()
	{
		// trailBasePos is left as it is; the next AddPoint on the empty list resets it.
		fadeOutTime = -1.0f;
		fadeOutEndTime = -1.0f;
		trailTotalLength = 0.0f;
		trailPoints.Clear();
		trailLengh.Clear();
	}

	public void FadeOut()
	{
		// A second call during a fade, or a call on an empty trail, is ignored. Otherwise the
		// fixed 0.2 seconds and the current count drive the shrink in UpdateTrail.
		if( this.fadeOutTime >= 0.0f)
			return;

		if( trailPoints.Count <= 0 )
			return;

		fadeOutTime = 0.2f;
		fadeOutEndTime = MTime.time + fadeOutTime;
		fadeOutPointCount = trailPoints.Count;
	}

	public void SetCheckMaxCount(bool bSet)
	{
		checkMaxCount = bSet;
	}

	public void ForceChangePointCount(int setCount )
	{
		// Keeps the newest setCount points. trailTotalLength stays correct because trailLengh
		// holds cumulative values.
		if( setCount >= this.trailLengh.Count )
			return;

		while( trailLengh.Count > setCount )
		{
			trailPoints.RemoveAt(0);
			trailLengh.RemoveAt(0);
		}

		this.bChanged = true;
	}

	public void SetMinTotalLengthForUV( float setValue )
	{
		// A negative value turns the minimum off, so UVs span the visible length.
		minTotalLengthForUV = setValue;
	}

	public int TrailPointCount()
	{
		return this.trailPoints.Count;
	}
}
