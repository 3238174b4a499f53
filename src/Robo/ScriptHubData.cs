/*
 * Describes a script hub's saved state: its port assignment and an optional reference to a script
 * file given by root directory, relative path and id. ScriptHubData serializes these two parts as
 * nested objects under "ports" and "script". ScriptReferenceData holds most of the version logic:
 * it reads older layouts that stored only a name, or an extra open flag, and converts them into
 * the current form.
 */
using System;
using Algebraic;
using BeauData;
using BeauUtil;
using MinigameFramework;
using static Robo.SerializationUtility;
using Type = System.Type;

namespace Robo
{
    public struct ScriptHubData : ISerializedObject, ISerializedVersion
    {
        public PortAssignmentData portData;
        public ScriptReferenceData scriptData;
		
        /// <summary>
        /// Default hub with one port and a default-constructed script option; PageNumber stays 0.
        /// </summary>
        public static ScriptHubData Create()
        {
            return new ScriptHubData()
            {
                portData = new PortAssignmentData()
                {
                    PortCount = 1,
                },
                scriptData = new ScriptReferenceData()
                {
                    scriptPath = new QuickOption<ScriptLocation>(),
                }
            };
        }

        public ushort Version => 1;
        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Object("ports", ref portData);
            ioSerializer.Object("script", ref scriptData);
        }

        /// <summary>
        /// portData is a struct and is copied by value; the script reference is rebuilt through its
        /// copy constructor.
        /// </summary>
        public ScriptHubData Clone()
        {
            return new ScriptHubData()
            {
                portData = portData,
                scriptData = new ScriptReferenceData(scriptData),
            };
        }
    }

    public struct ScriptLocation : ISerializedObject, ISerializedVersion
    {
        public ScriptRootDir root;
        public string relativePath;
        public ulong steamId;

        public ushort Version
        {
            get { return 1; }
        }

        /// <summary>
        /// Builds a location under the user scripts root with an id of 0.
        /// </summary>
        public static ScriptLocation UserScript(string inRelativePath)
        {
            return new ScriptLocation()
            {
                relativePath = inRelativePath,
                root = ScriptRootDir.UserScripts,
                steamId = 0
            };
        }

        public void Serialize(Serializer ioSerializer)
        {
            ioSerializer.Enum("root", ref root);
            ioSerializer.Serialize("path", ref relativePath);
            ioSerializer.Serialize("id", ref steamId);
        }
    }

    public struct ScriptReferenceData : ISerializedObject, ISerializedVersion
    {
        public QuickOption<ScriptLocation> scriptPath;

        public ScriptReferenceData(ScriptReferenceData scriptData)
        {
            scriptPath = scriptData.scriptPath;
        }

        public ScriptReferenceData(QuickOption<ScriptLocation> scriptPath)
        {
            this.scriptPath = scriptPath;
        }

        public ushort Version => 4;

        public void Serialize(Serializer ioSerializer)
        {
            // When writing, hasScript and location come from the current option; when reading,
            // they are replaced by the stored values.
            bool hasScript = scriptPath.TryGetValue(out ScriptLocation location);
            ioSerializer.Serialize("hasScript", ref hasScript);
            if (ioSerializer.ObjectVersion >= 3) {
                ioSerializer.Object("relativePath", ref location);
            } else {
                // Versions before 3 kept only a name string; it becomes a user-script location
                // holding just the file name, so "dir/a.lua" becomes "a.lua".
                string name = "";
                ioSerializer.Serialize("name", ref name);
                location = ScriptLocation.UserScript(System.IO.Path.GetFileName(name));
            }
            // Rebuilding the option from hasScript leaves it unchanged on writing; on reading, it
            // drops the location if the stored flag was false.
            scriptPath = hasScript ? new QuickOption<ScriptLocation>(location) : default;

            // Versions 2 and 3 stored a "wasOpen" flag, which is serialized through a local and
            // discarded.
            if (2 <= ioSerializer.ObjectVersion && ioSerializer.ObjectVersion < 4)
            {
                bool wasOpen = false;
                ioSerializer.Serialize("wasOpen", ref wasOpen);
            }
        }
    }
}
