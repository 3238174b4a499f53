// Stand-in for the Unity engine's asset loading. An asset is a JSON file: Resources.Load<T>(path)
// reads Resources/<path>.json under the program's base folder, and JsonUtility.FromJsonOverwrite
// fills an existing object from JSON text. Both follow the engine's field rules (see AssetReader).
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// Null when there is no such asset.
        /// </summary>
        public static T Load<T>(string inPath) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", inPath + ".json");
            if (!File.Exists(file))
                return null;
            return (T)AssetReader.Read(JToken.Parse(File.ReadAllText(file)), typeof(T), null);
        }
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string inJson, object inObjectToOverwrite)
        {
            AssetReader.Fill((JObject)JToken.Parse(inJson), inObjectToOverwrite);
        }
    }
}
