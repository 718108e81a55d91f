/*
 * Builds a path from the start through each intermediate handle to the end. While genPath is set,
 * it draws that path on the LineRenderer by sampling a CatmullRom DOPath. It also runs in edit
 * mode, so the line follows the handles in the editor. In play mode, Awake turns regeneration off
 * until a drag turns it on.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class PathLineCreator : MonoBehaviour
{
    public Transform startObject;
    public Transform[] IntermediateObject;
    public Transform endObject;

    public LineRenderer pathRenderer;

    public bool genPath;

    // Start is called before the first frame update
    public void Awake()
    {
	if(Application.isPlaying)
	    genPath = false;
    }

    // Update is called once per frame
    public void Update()
    {
	if(this.genPath && startObject != null && endObject != null)
	{
	    Vector3[] pos = getEditorPath();
	    if(pos != null)
	    {
		pathRenderer.positionCount = pos.Length;
		pathRenderer.SetPositions(pos);
	    }
	}
    }

    public void setGrayscale()
    {
        foreach(Transform t in IntermediateObject)
        {
            t.gameObject.AddComponent<_2dxFX_GrayScale>();
        }
    }

   Vector3[] getEditorPath()
    {
	Tweener dPath = transform.DOPath(getRealPath(), 0, PathType.CatmullRom, PathMode.Sidescroller2D, resolution: 20).Pause();
	dPath.ForceInit();
	List<Vector3> pos = new List<Vector3>();

	// i runs from 0 to 300, so t = i/300 gives 301 samples from 0 to 1. The throwaway paused tween
	// is killed after sampling.
	float time = 300;
	for(int i = 0; i <= time; i++)
	{
	    float t = (float)i * 100 / time / 100;
	    Vector3 point = dPath.PathGetPoint(t);
	    point.z = -1;
	    pos.Add(point);
	}
	dPath.Kill();
	
	return pos.ToArray();
    }

    public Vector3[] getRealPath()
    {
	List<Vector3> pos = new List<Vector3>();
	// DOPath begins at the transform's current position, so this object is moved to the start
	// before either path tween is built.
	gameObject.transform.position = startObject.transform.position;
	foreach(Transform t in IntermediateObject)
	{
	    pos.Add(t.position);
	}
	pos.Add(endObject.position);
	return pos.ToArray();
    }
}
