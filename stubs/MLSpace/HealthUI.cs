// Replacement for the MLSpace character and NPC plug-in: a health bar whose width follows scaleX.
using UnityEngine;
using UnityEngine.UI;

namespace MLSpace
{
	public class HealthUI : MonoBehaviour
	{
		public float scaleX = 1;
		public Image m_Image;

		void Update()
		{
			if (m_Image == null)
			{
				return;
			}
			Vector3 scale = m_Image.transform.localScale;
			scale.x = scaleX;
			m_Image.transform.localScale = scale;
		}
	}
}
