/*
 * Puts clothing onto an avatar. First it builds a name-to-transform catalog of the avatar's whole
 * hierarchy. Then it recreates each of the clothing's skinned meshes under a copy of the clothing
 * root placed on the avatar, and points each mesh's bone list at the avatar's bones with the same
 * names.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stitcher
{
	/// <summary>
	/// Copies the clothing's first skinned mesh onto a new child of the avatar, each further one
	/// onto a child of that, and rebinds their bones to the avatar's bones by name.
	/// </summary>
	public GameObject Stitch(GameObject sourceClothing, GameObject targetAvatar)
	{
		var transformCatalog = new TransformCatalog(targetAvatar.transform);

		var skinnedMeshRenderers = sourceClothing.GetComponentsInChildren<SkinnedMeshRenderer>();
		var partObject = AddChild(sourceClothing, targetAvatar.transform);
		foreach (var item in skinnedMeshRenderers)
		{
			// The first renderer goes on partObject itself because partObject has no
			// SkinnedMeshRenderer yet. Later renderers find one already there, so each gets a new
			// child.
			SkinnedMeshRenderer partRenderer = AddSkinnedMeshRenderer(item, partObject.GetComponent<SkinnedMeshRenderer>() == null ? partObject : AddChild(item.gameObject, partObject.transform));
			partRenderer.bones = TranslateTransforms(item.bones, transformCatalog);
		}
		return partObject;
	}

	GameObject AddChild(GameObject source, Transform parent)
	{
		// The initializer sets the parent before the local values, so the source's local position,
		// rotation and scale apply relative to the new parent.
		var child = new GameObject(source.name)
		{
			transform = 
			{
				parent = parent,
				localPosition = source.transform.localPosition,
				localRotation = source.transform.localRotation,
				localScale = source.transform.localScale
			}
		};
		return child;
	}

	SkinnedMeshRenderer AddSkinnedMeshRenderer(SkinnedMeshRenderer source, GameObject parent)
	{
		var renderer = parent.AddComponent<SkinnedMeshRenderer>();
		renderer.sharedMesh = source.sharedMesh;
		renderer.materials = source.materials;
		return renderer;
	}

	Transform[] TranslateTransforms(Transform[] sources, TransformCatalog transformCatalog)
	{
		var transforms = new Transform[sources.Length];
		for (int i = 0; i < sources.Length; i++)
			transforms[i] = DictionaryExtensions.Find(transformCatalog, sources[i].name);
		return transforms;
	}

	class TransformCatalog : Dictionary<string, Transform>
	{
		public TransformCatalog(Transform transform)
		{
			Catalog(transform);
		}

		void Catalog(Transform transform)
		{
			// Names can repeat in a hierarchy. In this depth-first walk a later transform replaces
			// an earlier one, so a same-named descendant wins over its parent.
			if (ContainsKey(transform.name))
			{
				Remove(transform.name);
				Add(transform.name, transform);
			}

			else
			{
				Add(transform.name, transform);

			}
			foreach (Transform child in transform)
				Catalog(child);
		}
	}
	private class DictionaryExtensions
	{
		public static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> source, TKey key)
		{
			TValue result;
			source.TryGetValue(key, out result);
			return result;
		}
	}
}
