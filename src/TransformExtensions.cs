using UnityEngine;

public static class TransformExtensions
{
	/// <summary>
	/// The descendant of that name, searched depth first, or null.
	/// </summary>
	public static Transform FindChildByRecursive(this Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}

			Transform found = child.FindChildByRecursive(name);
			if (found != null)
			{
				return found;
			}
		}

		return null;
	}
}
