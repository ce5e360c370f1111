// Stand-in for UGUI MiniMap's item: the icon an object shows on the map (no map is drawn).
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public Sprite Icon;

	public bool IsHidden { get; private set; }

	public void HideItem()
	{
		IsHidden = true;
	}

	public void DestroyItem(bool inmediate)
	{
		IsHidden = true;
		Destroy(this);
	}

	public void SetIcon(Sprite ico)
	{
		Icon = ico;
	}
}
