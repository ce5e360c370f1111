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

	// Takes the icon off the map; the item stays on its object.
	public void DestroyItem(bool inmediate)
	{
		IsHidden = true;
	}

	public void SetIcon(Sprite ico)
	{
		Icon = ico;
	}
}
