// Part of the Unity engine stand-in: sets an object's serialized fields from JSON as the engine
// deserializes an asset. Serialized fields are the public or [SerializeField] instance fields that
// are not readonly, const or [NonSerialized], private fields of base classes included; each takes
// the JSON member of its name (or of a [FormerlySerializedAs] name). Numbers, strings, enums (as
// numbers), nested classes and structs, arrays, lists and inline ScriptableObjects are read; a
// "$type" member names the class where the field's type is abstract.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine.Serialization;

namespace UnityEngine
{
    internal static class AssetReader
    {
        private const BindingFlags k_FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>
        /// Reads a value of the given type; a JSON object fills inExisting where there is one.
        /// A ScriptableObject created here is enabled once it is filled.
        /// </summary>
        public static object Read(JToken inToken, Type inType, object inExisting)
        {
            if (inToken.Type == JTokenType.Null)
                return inType.IsValueType ? Activator.CreateInstance(inType) : null;

            if (inType.IsArray)
            {
                Type elementType = inType.GetElementType();
                Array array = Array.CreateInstance(elementType, ((JArray)inToken).Count);
                for (int i = 0; i < array.Length; ++i)
                    array.SetValue(Read(inToken[i], elementType, null), i);
                return array;
            }

            if (inType.IsGenericType && inType.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(inType);
                foreach (JToken item in inToken)
                    list.Add(Read(item, inType.GetGenericArguments()[0], null));
                return list;
            }

            JObject obj = inToken as JObject;
            if (obj == null)
                return inToken.ToObject(inType);

            JToken typeName;
            object target = inExisting ?? Create(obj.TryGetValue("$type", out typeName) ? FindType((string)typeName) : inType);
            Fill(obj, target);
            if (inExisting == null && target is ScriptableObject)
                target.GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
            return target;
        }

        /// <summary>
        /// Sets the serialized fields of ioTarget that the JSON object holds, then calls
        /// OnAfterDeserialize where ioTarget receives it. A boxed struct is filled in its box.
        /// </summary>
        public static void Fill(JObject inObject, object ioTarget)
        {
            for (Type type = ioTarget.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(k_FieldFlags))
                {
                    if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false) || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        continue;

                    JToken value = FindMember(inObject, field);
                    if (value != null)
                        field.SetValue(ioTarget, Read(value, field.FieldType, IsList(field.FieldType) ? null : field.GetValue(ioTarget)));
                }
            }

            (ioTarget as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        /// <summary>
        /// Creates an instance with its parameterless constructor, or without running a
        /// constructor where the class has none.
        /// </summary>
        public static object Create(Type inType)
        {
            if (inType.IsValueType || inType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(inType, true);
            return RuntimeHelpers.GetUninitializedObject(inType);
        }

        /// <summary>
        /// Finds a type by its full name in the loaded assemblies.
        /// </summary>
        public static Type FindType(string inFullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(inFullName);
                if (type != null)
                    return type;
            }
            throw new TypeLoadException("No type named " + inFullName);
        }

        private static JToken FindMember(JObject inObject, FieldInfo inField)
        {
            JToken value;
            if (inObject.TryGetValue(inField.Name, out value))
                return value;
            foreach (FormerlySerializedAsAttribute former in inField.GetCustomAttributes<FormerlySerializedAsAttribute>())
            {
                if (inObject.TryGetValue(former.oldName, out value))
                    return value;
            }
            return null;
        }

        private static bool IsList(Type inType)
        {
            return inType.IsArray || (inType.IsGenericType && inType.GetGenericTypeDefinition() == typeof(List<>));
        }
    }
}
