// Stand-in for UGUI MiniMap's map: holds what the map follows (no map is drawn).
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
	public GameObject m_Target;

	public void SetTarget(GameObject target)
	{
		m_Target = target;
	}
}
