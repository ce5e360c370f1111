// Stand-in for Unity's engine: Animator (no animation; triggers are recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HumanBodyBones
	{
		Chest
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		// Every trigger set, in order.
		public List<string> triggers { get; } = new List<string>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		// The child named after the bone, made on first ask.
		public Transform GetBoneTransform(HumanBodyBones bone)
		{
			Transform t = transform.Find(bone.ToString());
			if (t == null)
			{
				t = new GameObject(bone.ToString()).transform;
				t.SetParent(transform, false);
			}
			return t;
		}
	}
}
