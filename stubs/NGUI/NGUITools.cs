// Stand-in for NGUI 3.x helpers (NGUITools, NGUIMath): called members only. Widget bounds come from
// each widget's width and height around its centre, taken through the transforms.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

	/// <summary>A copy of the prefab under the parent, at its origin, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go.activeSelf != state) go.SetActive(state);
	}

	/// <summary>Puts the object and all its children on the layer.</summary>
	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i).gameObject, layer);
	}
}

public static class NGUIMath
{
	/// <summary>World-space bounds of the active widgets under trans (its own included).</summary>
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		var corners = new List<Vector3>();
		CollectCorners(trans, corners);
		return corners.Count == 0 ? new Bounds(trans.position, Vector3.zero) : Enclose(corners);
	}

	/// <summary>Bounds of the active widgets under content, in relativeTo's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		var corners = new List<Vector3>();
		CollectCorners(content, corners);
		if (corners.Count == 0) return new Bounds(Vector3.zero, Vector3.zero);
		for (int i = 0; i < corners.Count; i++) corners[i] = relativeTo.InverseTransformPoint(corners[i]);
		return Enclose(corners);
	}

	static void CollectCorners(Transform t, List<Vector3> corners)
	{
		if (!t.gameObject.activeSelf) return;
		foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>())
		{
			if (!w.enabled) continue;
			float x = w.width * 0.5f, y = w.height * 0.5f;
			corners.Add(t.TransformPoint(new Vector3(-x, -y, 0f)));
			corners.Add(t.TransformPoint(new Vector3(x, y, 0f)));
			corners.Add(t.TransformPoint(new Vector3(-x, y, 0f)));
			corners.Add(t.TransformPoint(new Vector3(x, -y, 0f)));
		}
		for (int i = 0; i < t.childCount; i++) CollectCorners(t.GetChild(i), corners);
	}

	static Bounds Enclose(List<Vector3> points)
	{
		var b = new Bounds(points[0], Vector3.zero);
		foreach (Vector3 p in points) b.Encapsulate(p);
		return b;
	}
}
