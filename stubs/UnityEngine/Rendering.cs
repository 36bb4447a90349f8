// Stand-in for the Unity engine, not Unity's code: materials, renderers and trigger colliders.
// Nothing is drawn; art is a blank placeholder.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material : Object {}

	public class Renderer : Component
	{
		Material[] _materials = new Material[0];

		public Material material {
			get { return _materials[0]; }
			set { _materials = new[] { value }.Concat(_materials.Skip(1)).ToArray(); }
		}

		/// <summary>
		/// The getter returns a copy, as Unity's does.
		/// </summary>
		public Material[] materials {
			get { return (Material[])_materials.Clone(); }
			set { _materials = (Material[])value.Clone(); }
		}

		/// <summary>
		/// Nothing here copies materials per renderer, so these are the same as materials.
		/// </summary>
		public Material[] sharedMaterials {
			get { return materials; }
		}
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer
	{
		float[] _weights = new float[0];

		public void SetBlendShapeWeight(int index, float value) {
			var weights = new float[Math.Max(_weights.Length, index + 1)];
			_weights.CopyTo(weights, 0);
			weights[index] = value;
			_weights = weights;
		}

		public float GetBlendShapeWeight(int index) {
			return index < _weights.Length ? _weights[index] : 0;
		}
	}

	/// <summary>
	/// A trigger box of the given size around its object's position.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other) {
			var a = transform.position;
			var b = other.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
				&& Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
				&& Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
		}
	}
}
