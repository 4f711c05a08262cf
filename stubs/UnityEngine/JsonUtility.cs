// Stand-in for the game engine's JSON: public fields of numbers, bools, strings, arrays and lists
// of them and of [Serializable] classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // Only public fields are read and written; Unity also takes private fields marked with
            // SerializeField.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public);
        }

        public static string ToJson(object obj) { return ToNode(obj).ToJsonString(); }

        static JsonNode ToNode(object value)
        {
            switch (value)
            {
                // A null array or list is written as JSON null; Unity writes it as an empty array.
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case int i: return JsonValue.Create(i);
                case float f: return JsonValue.Create(f);
                case IList list: return new JsonArray(list.Cast<object>().Select(ToNode).ToArray());
            }
            var node = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType())) node[f.Name] = ToNode(f.GetValue(value));
            return node;
        }

        /// <summary>Makes the object without a constructor where it has none without parameters; text that is not a JSON object throws ArgumentException.</summary>
        public static T FromJson<T>(string json)
        {
            JsonNode node;
            try { node = JsonNode.Parse(json); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            if (!(node is JsonObject)) throw new ArgumentException("JSON parse error: not an object");
            return (T)FromNode(node, typeof(T));
        }

        static object FromNode(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type == typeof(int)) return (int)node.GetValue<double>();
            if (type == typeof(float)) return (float)node.GetValue<double>();
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(FromNode(items[i], type.GetElementType()), i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray()) list.Add(FromNode(item, type.GetGenericArguments()[0]));
                return list;
            }
            object obj = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            JsonObject fields = node.AsObject();
            foreach (FieldInfo f in Fields(type))
                if (fields.TryGetPropertyValue(f.Name, out JsonNode value)) f.SetValue(obj, FromNode(value, f.FieldType));
            return obj;
        }
    }
}
