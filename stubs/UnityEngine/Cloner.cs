// Part of the stand-in for the game engine's scripting API: Instantiate, copying a whole hierarchy with its components and
// their serialized fields, and pointing references into the original hierarchy at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // the engine marks what it leaves out of a copy with the serialization flags

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object Skip = new object();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly EngineAssembly = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject;
			if (root == null && original is Component) root = ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (root == null)
			{
				// The copy is made without running a constructor, so its fields keep their type's
				// default values rather than their initializers. Unity runs the constructor when
				// it creates the copy.
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				CopyFields(original, copy, original.GetType(), typeof(object), map, 0);
				copy.instanceId = new Object().instanceId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Engine.buildDepth++;
			GameObject clone;
			try
			{
				clone = CloneTree(root, map);
				foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
					if (p.Key is Component && !(p.Key is Transform))
						CopyFields(p.Key, p.Value, p.Key.GetType(), typeof(Component), map, 0);
				Transform t = clone.transform;
				t.position = position.HasValue ? position.Value : root.transform.position;
				t.rotation = rotation.HasValue ? rotation.Value : root.transform.rotation;
				t.localScale = root.transform.localScale;
				clone.name = root.name + "(Clone)";
			}
			finally { Engine.buildDepth--; }
			Engine.Refresh(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject go, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(go.name);
			map[go] = copy;
			copy.activeSelfValue = go.activeSelfValue;
			copy.tagValue = go.tagValue;
			copy.layer = go.layer;
			copy.hideFlags = go.hideFlags;
			Transform t = copy.transformComponent;
			map[go.transformComponent] = t;
			t.localPos = go.transformComponent.localPos;
			t.localRot = go.transformComponent.localRot;
			t.localScl = go.transformComponent.localScl;
			foreach (Component c in go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in go.transformComponent.children)
			{
				if (child.destroyed) continue;
				GameObject cg = CloneTree(child.owner, map);
				cg.transformComponent.parentTransform = t;
				t.children.Add(cg.transformComponent);
			}
			return copy;
		}

		// Copies the fields the engine would serialize: for the game's classes public or [SerializeField] ones, for the
		// engine's own classes all their state (but for [NonSerialized] bookkeeping).
		static void CopyFields(object from, object to, Type type, Type stopAt, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
			{
				bool engineType = t.Assembly == EngineAssembly;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsNotSerialized || f.IsLiteral) continue;
					if (!engineType && (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))) continue;
					object v = Copy(f.GetValue(from), map, depth);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			// A null array, list or [Serializable] class in a copied field stays null here.
			// Unity's serializer gives the copy an empty array or list, or a newly constructed
			// instance.
			if (value == null) return null;
			Object obj = value as Object;
			if (obj != null) { object m; return map.TryGetValue(obj, out m) ? m : value; }
			Type type = value.GetType();
			if (type.IsValueType || type == typeof(string)) return value;
			if (depth > 8) return Skip;
			if (type.IsArray)
			{
				Array a = (Array)value;
				if (a.Rank != 1) return Skip;
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = Copy(a.GetValue(i), map, depth + 1);
					if (e != Skip) copy.SetValue(e, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)value)
				{
					object c = Copy(e, map, depth + 1);
					copy.Add(c == Skip ? null : c);
				}
				return copy;
			}
			bool engineClass = type.Assembly == EngineAssembly;
			if (typeof(Delegate).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type)) return Skip;
			if (!engineClass && (type.Attributes & TypeAttributes.Serializable) == 0) return Skip;
			object clone = RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, clone, type, typeof(object), map, depth + 1);
			return clone;
		}
	}
}
