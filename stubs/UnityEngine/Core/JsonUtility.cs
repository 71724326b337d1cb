// Stand-in for the engine's JsonUtility: public and [SerializeField] fields (not properties, not references
// to engine objects), arrays, lists and nested serializable classes and structs; enums as numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json.Nodes;

namespace UnityEngine {
	public static class JsonUtility {
		public static string ToJson(object obj, bool prettyPrint = false) =>
			obj == null ? "" : ToNode(obj).ToJsonString(new System.Text.Json.JsonSerializerOptions { WriteIndented = prettyPrint });
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		/// <summary>
		/// FromJson builds a new instance of any type here, engine object types included, unlike
		/// Unity, which throws ArgumentException for types derived from MonoBehaviour or
		/// ScriptableObject and needs FromJsonOverwrite for them.
		/// </summary>
		public static object FromJson(string json, Type type) {
			object obj = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
			return Fill(JsonNode.Parse(json) as JsonObject, obj);
		}
		public static void FromJsonOverwrite(string json, object target) => Fill(JsonNode.Parse(json) as JsonObject, target);

		static IEnumerable<FieldInfo> Fields(Type t) {
			var stack = new List<FieldInfo>();
			for (Type s = t; s != null && s != typeof(object) && s != typeof(Object); s = s.BaseType)
				foreach (var f in s.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Object).IsAssignableFrom(f.FieldType))
						stack.Insert(0, f);
			return stack;
		}

		static JsonNode ToNode(object v) {
			if (v == null) return null;
			Type t = v.GetType();
			if (v is string s) return JsonValue.Create(s);
			if (v is bool b) return JsonValue.Create(b);
			if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
			if (t.IsPrimitive) return JsonNode.Parse(Convert.ToString(v, CultureInfo.InvariantCulture));
			if (v is IList list) {
				var arr = new JsonArray();
				foreach (var e in list) arr.Add(ToNode(e));
				return arr;
			}
			var o = new JsonObject();
			foreach (var f in Fields(t)) o[f.Name] = ToNode(f.GetValue(v));
			return o;
		}

		static object Fill(JsonObject o, object target) {
			if (o == null) return target;
			foreach (var f in Fields(target.GetType()))
				if (o.TryGetPropertyValue(f.Name, out var n)) f.SetValue(target, FromNode(n, f.FieldType, f.GetValue(target)));
			return target;
		}

		static object FromNode(JsonNode n, Type t, object existing) {
			if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return n.GetValue<string>();
			if (t == typeof(bool)) return n.GetValue<bool>();
			if (t.IsEnum) return Enum.ToObject(t, (long)n.GetValue<double>());
			if (t.IsPrimitive) return Convert.ChangeType(n.GetValue<double>(), t, CultureInfo.InvariantCulture);
			if (t.IsArray) {
				var arr = (JsonArray)n;
				var a = Array.CreateInstance(t.GetElementType(), arr.Count);
				for (int i = 0; i < arr.Count; i++) a.SetValue(FromNode(arr[i], t.GetElementType(), null), i);
				return a;
			}
			if (typeof(IList).IsAssignableFrom(t)) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in (JsonArray)n) l.Add(FromNode(e, t.GetGenericArguments()[0], null));
				return l;
			}
			object obj = t.IsValueType ? (existing ?? Activator.CreateInstance(t)) : existing ?? Activator.CreateInstance(t, true);
			return Fill(n as JsonObject, obj);
		}
	}
}
