// Stand-in for CnControls' on-screen joystick: its two axes feed the game's InputManager.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.Utility;

namespace CnControls
{
	/// <summary>
	/// Only the axes change here; the real joystick also moves its stick image.
	/// </summary>
	public class SimpleJoystick : MonoBehaviour, IPointerUpHandler
	{
		public float MovementRange = 50f;
		public string HorizontalAxisName = "Horizontal";
		public string VerticalAxisName = "Vertical";

		public void OnDrag(PointerEventData eventData)
		{
			Feed((eventData.position.x - transform.position.x) / MovementRange, (eventData.position.y - transform.position.y) / MovementRange);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			Reset();
		}

		// Centres the stick.
		public void Reset()
		{
			Feed(0f, 0f);
		}

		void Feed(float horizontal, float vertical)
		{
			InputManager.SetAxis(HorizontalAxisName, Mathf.Clamp(horizontal, -1f, 1f));
			InputManager.SetAxis(VerticalAxisName, Mathf.Clamp(vertical, -1f, 1f));
		}
	}
}
