using UnityEngine;

/// <summary>
/// Moves this object along path with iTween on start; path points are local when isLocal is true.
/// </summary>
public class MoveOnPath : MonoBehaviour
{
	public Vector3 [] path;
	public iTween.LoopType looptype;
	public float time = 1;
	public bool isLocal = true;
	// Start is called before the first frame update
	void Start()
	{
		iTween.MoveTo( this.gameObject,iTween.Hash( "path", path, "time", time , "islocal", isLocal, "looptype",looptype) );
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
