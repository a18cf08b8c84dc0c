// Stand-in for Unity's engine (UnityEngine): the field copying behind Instantiate. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	static class Copier {
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly object Skip = new object();
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Shallow(Object o){
			Object c = (Object)memberwise.Invoke(o, null);
			c.id = Object.NewId();
			c.destroyed = false;
			return c;
		}

		// Copies the fields of a component (its own and its base classes' below Component).
		internal static void Fields(object src, object dst, Dictionary<object, object> map){
			for(Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(All)){
					// All instance fields are copied, including private ones without
					// SerializeField, unlike Unity's Instantiate, which copies only serialized
					// fields and leaves the rest at their initial values.
					if(f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
					Set(f, dst, f.GetValue(src), map);
				}
		}

		// A value of a class that is neither copied nor remapped: shared, unless the copy has its own already.
		sealed class Soft { public object v; }

		static void Set(FieldInfo f, object dst, object src, Dictionary<object, object> map){
			object v = Value(src, map);
			if(v == Skip) return;
			if(v is Soft s){ if(f.GetValue(dst) == null) f.SetValue(dst, s.v); return; }
			f.SetValue(dst, v);
		}
		static object Elem(object e){ return e is Soft s ? s.v : e == Skip ? null : e; }

		static object Value(object v, Dictionary<object, object> map){
			if(v == null) return null;
			object m;
			if(v is Object o) return map.TryGetValue(o, out m) ? m : o;
			Type t = v.GetType();
			if(t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if(v is Delegate) return Skip;
			if(map.TryGetValue(v, out m)) return m;
			if(v is Array a){
				// Multi-dimensional arrays are copied shallowly here, though Unity does not
				// serialize them at all.
				if(a.Rank > 1) return a.Clone();
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = r;
				for(int i = 0; i < a.Length; i++) r.SetValue(Elem(Value(a.GetValue(i), map)), i);
				return r;
			}
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)){
				IList r = (IList)Activator.CreateInstance(t);
				map[v] = r;
				foreach(object e in (IList)v) r.Add(Elem(Value(e, map)));
				return r;
			}
			if(t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !(v is IEnumerator)){
				object r = memberwise.Invoke(v, null);
				map[v] = r;
				for(Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach(FieldInfo f in b.GetFields(All)){
						if(f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral) continue;
						Set(f, r, f.GetValue(v), map);
					}
				return r;
			}
			return new Soft{ v = v };
		}
	}
}
