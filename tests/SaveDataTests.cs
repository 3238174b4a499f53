/*
 * Round-trips save records through Serializer.Write and Read text and checks that older versioned
 * text still loads into current fields. Property bags are covered too, whose keys point at typed
 * value arrays, along with a sum wrapper that remembers which kind of bag it holds. Further tests
 * cover transmitter signal ids and remapping, score ordering and time formatting, and the
 * serializable collection wrappers with their custom field names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Algebraic;
using BeauData;
using Serializable;
using UnityEngine;
using Xunit;

namespace Robo.Tests
{
    public class SaveDataTests
    {
        /// <summary>
        /// Saves the object and reads the text back into a new one.
        /// </summary>
        private static T RoundTrip<T>(T inObject, T ioTarget = default) where T : ISerializedObject
        {
            // When no target is passed it starts as default (null for classes), and the asserts
            // rely on Read supplying the loaded object through the ref.
            Serializer.Read(ref ioTarget, Serializer.Write(inObject));
            return ioTarget;
        }

        [Fact]
        public void Guids()
        {
            // A 32-digit hex string is split into the 8-4-4-4-12 grouping, and text that isn't hex
            // throws FormatException.
            Assert.Equal("0f8fad5b-d9cb-469f-a165-70867728950e", GuidUtil.HyphenateGuid("0f8fad5bd9cb469fa16570867728950e"));
            Assert.Throws<FormatException>(() => GuidUtil.HyphenateGuid("not a guid"));
            Guid guid = Guid.NewGuid();
            Guid back = RoundTrip(new GuidUtil.SerializableGuid(guid));
            Assert.Equal(guid, back);
        }

        /// <summary>
        /// Saves one key per property. The enum goes through EnumProperty and Range through
        /// ObjectProperty, and the test expects name, range and quality to come back flagged as
        /// read.
        /// </summary>
        private class PropertyHolder : ISerializedObject
        {
            public StringProperty name = new StringProperty();
            public GameSettingsProperties.QualityProperty quality = new GameSettingsProperties.QualityProperty();
            public IntProperty count = new IntProperty();
            public FloatProperty scale = new FloatProperty();
            public BoolProperty on = new BoolProperty();
            public ColorProperty color = new ColorProperty();
            public Vector3Property position = new Vector3Property();
            public QuaternionProperty rotation = new QuaternionProperty();
            public BoundsProperty bounds = new BoundsProperty();
            public RangeProperty range = new RangeProperty();

            public void Serialize(Serializer ioSerializer)
            {
                ioSerializer.StringProperty("name", name);
                ioSerializer.EnumProperty("quality", quality);
                ioSerializer.IntProperty("count", count);
                ioSerializer.FloatProperty("scale", scale);
                ioSerializer.BoolProperty("on", on);
                ioSerializer.ColorProperty("color", color);
                ioSerializer.Vector3Property("position", position);
                ioSerializer.QuaternionProperty("rotation", rotation);
                ioSerializer.BoundsProperty("bounds", bounds);
                ioSerializer.ObjectProperty("range", range);
            }
        }

        [Fact]
        public void SavingProperties()
        {
            var saved = new PropertyHolder();
            saved.name.Value = "bot";
            saved.quality.Value = Quality.High;
            saved.count.Value = 3;
            saved.scale.Value = 1.5f;
            saved.on.Value = true;
            saved.color.Value = new Color(1, 0.5f, 0, 1);
            saved.position.Value = new Vector3(1, 2, 3);
            saved.rotation.Value = new Quaternion(0, 1, 0, 0);
            var box = new Bounds();
            box.SetMinMax(Vector3.zero, new Vector3(2, 2, 2));
            saved.bounds.Value = box;
            saved.range.Value = new Range(1, 4);

            var loaded = RoundTrip(saved, new PropertyHolder());
            Assert.Equal(("bot", Quality.High, 3, 1.5f, true), (loaded.name.Value, loaded.quality.Value, loaded.count.Value, loaded.scale.Value, loaded.on.Value));
            Assert.Equal(saved.color.Value, loaded.color.Value);
            Assert.Equal(saved.position.Value, loaded.position.Value);
            Assert.Equal(saved.rotation.Value, loaded.rotation.Value);
            Assert.Equal(saved.bounds.Value, loaded.bounds.Value);
            Assert.Equal(new Range(1, 4), loaded.range.Value);
            Assert.True(loaded.name.isRead && loaded.range.isRead && loaded.quality.isRead);
        }

        /// <summary>
        /// Each key names a type and an index into the array for that type. All indexes here are 0,
        /// so speed resolves to 2.5 from floats and label to "motor" from strings.
        /// </summary>
        private const string k_PartData = @"{ ""$version"": 1,
            ""keys"": [ { ""key"": ""speed"", ""type"": 3, ""index"": 0 }, { ""key"": ""label"", ""type"": 1, ""index"": 0 },
                        { ""key"": ""limits"", ""type"": 6, ""index"": 0 }, { ""key"": ""tint"", ""type"": 5, ""index"": 0 } ],
            ""strings"": [ ""motor"" ], ""floats"": [ 2.5 ], ""ranges"": [ { ""min"": 0, ""max"": 90 } ], ""colors"": [ [ 1, 0, 0, 1 ] ] }";

        [Fact]
        public void ConfigurablePartData()
        {
            ConfigurablePropertiesData data = null;
            Serializer.Read(ref data, k_PartData);
            Assert.Equal(2.5f, data.GetProperty<float>("speed").Value);
            Assert.Equal("motor", data.GetProperty<string>("label").Value);
            Assert.Equal(new Range(0, 90), data.GetProperty<Range>("limits").Value);
            Assert.Equal(new Color(1, 0, 0, 1), data.GetProperty<Color>("tint").Value);
            // An unknown key gives null rather than throwing.
            Assert.Null(data.GetProperty("missing"));

            // Values changed through a property are what gets saved; the reload shows 4 for speed
            // and still 4 keys.
            data.GetProperty<float>("speed").Value = 4;
            var loaded = RoundTrip(data, new ConfigurablePropertiesData());
            Assert.Equal(4f, loaded.GetProperty<float>("speed").Value);
            Assert.Equal(4, loaded.pairs.Count());

            // The clone is separate, so renaming its label leaves the source at "motor".
            var clone = (ConfigurablePropertiesData)data.Clone();
            clone.GetProperty<string>("label").Value = "wheel";
            Assert.Equal("motor", data.GetProperty<string>("label").Value);

            var asset = new ConfigurablePropertiesData();
            // The JSON fills the asset's serialized key and string arrays. CopyFrom then copies
            // only keys the asset already has: label takes "wheel" and the clone's other three
            // keys are not added.
            JsonUtility.FromJsonOverwrite(@"{ ""m_Keys"": [ { ""key"": ""label"", ""type"": 1, ""index"": 0 } ], ""m_Strings"": [ ""asset"" ] }", asset);
            Assert.Equal("asset", asset.GetProperty<string>("label").Value);
            asset.CopyFrom(clone);
            Assert.Equal("wheel", asset.GetProperty<string>("label").Value);
            Assert.Single(asset.pairs);
        }

        [Fact]
        public void ConfigurableDataSumLoadsTheSavedKind()
        {
            // A new hub bag already holds script hub data with one port, which the reload still
            // shows.
            var hub = new ScriptHubPropertiesData();
            hub.Get<string>("name").Value = "brain";
            // The sum records which kind of bag it wraps, so reading into an empty sum recreates a
            // ScriptHubPropertiesData and not the plain type.
            var loaded = RoundTrip(new ConfigurablePropertiesDataSum(hub), new ConfigurablePropertiesDataSum());
            var loadedHub = Assert.IsType<ScriptHubPropertiesData>(loaded.data);
            Assert.Equal("brain", loadedHub.Get<string>("name").Value);
            Assert.Equal(1, loadedHub.Get<ScriptHubData>(ScriptHubPropertiesData.scriptHubDataKey).Value.portData.PortCount);

            ConfigurablePropertiesData part = null;
            Serializer.Read(ref part, k_PartData);
            var partSum = RoundTrip(new ConfigurablePropertiesDataSum(part), new ConfigurablePropertiesDataSum());
            Assert.IsType<ConfigurablePropertiesData>(partSum.data);
            Assert.Equal(2.5f, ((Property<float>)partSum.GetProperty("speed")).Value);

            // Cloning the sum copies the bag, so renaming the clone leaves loadedHub untouched
            // until CopyFrom writes the clone back. An empty sum clones to null.
            var clone = loaded.Clone();
            ((Property<string>)clone.GetProperty("name")).Value = "other";
            Assert.Equal("brain", loadedHub.Get<string>("name").Value);
            loaded.CopyFrom(clone);
            Assert.Equal("other", loadedHub.Get<string>("name").Value);
            Assert.Null(new ConfigurablePropertiesDataSum().Clone());
        }

        private static SignalData Signal(TransmitterID inID, int inInput, int inSignal)
        {
            return new SignalData() { transmitterID = inID, inputCode = inInput, signal = inSignal };
        }

        [Fact]
        public void ControlSignals()
        {
            // Two signals share Left1, one with input 1 and one with input 3, so removal by
            // transmitter takes both.
            var data = new ControllableData();
            data.signals.Add(Signal(TransmitterID.Left1, 1, 10));
            data.signals.Add(Signal(TransmitterID.Right2, 2, 20));
            data.signals.Add(Signal(TransmitterID.Left1, 3, 30));

            var loaded = RoundTrip(data, new ControllableData());
            Assert.Equal(data.signals.ToArray(), loaded.signals.ToArray());
            var copy = new ControllableData(loaded);
            Assert.Equal(3, copy.signals.Count);

            // Removing by transmitter returns whether anything matched; the second call finds
            // nothing and returns false.
            Assert.True(loaded.RemoveSignals(TransmitterID.Left1));
            Assert.Equal(TransmitterID.Right2, loaded.signals.Single().transmitterID);
            Assert.False(loaded.RemoveSignals(TransmitterID.Left1));

            // GetSignalID combines transmitter and input code. Remapping id (Left1, 3) to 7
            // changes the third signal in copy, which is then found under the id built from
            // (Left1, 7) and no longer under the old one.
            int id = TransmitterUtil.GetSignalID(TransmitterID.Left1, 3);
            Assert.True(copy.RemapSignals(id, 7));
            Assert.Equal(7, copy.signals[2].inputCode);
            Assert.True(copy.RemoveSignals(TransmitterUtil.GetSignalID(TransmitterID.Left1, 7)));
            Assert.Equal(2, copy.signals.Count);
            Assert.False(copy.RemoveSignals(id));

            // Every remaining signal moves to Keyboard, and the call returns false when all
            // signals already use it.
            Assert.True(copy.RemapTransmitter(TransmitterID.Keyboard));
            Assert.All(copy.signals, s => Assert.Equal(TransmitterID.Keyboard, s.transmitterID));
            Assert.False(copy.RemapTransmitter(TransmitterID.Keyboard));

            IControllableDataExt.CopyFrom(loaded, copy);
            Assert.Equal(copy.signals.ToArray(), loaded.signals.ToArray());
        }

        [Fact]
        public void TransmitterCategoriesColoursAndIds()
        {
            // Only the four hand ids tested here turn into a colour and back to the same id. IK1
            // has no colour, Magenta maps to no id, and the same input under different
            // transmitters gives different signal ids.
            Assert.Equal(TransmitterCategory.RightHand, TransmitterUtil.GetCategoryForID(TransmitterID.Right3));
            Assert.Equal(TransmitterCategory.Gamepad, TransmitterUtil.GetCategoryForID(TransmitterID.Gamepad4));
            Assert.Equal(TransmitterCategory.Unknown, TransmitterUtil.GetCategoryForID(TransmitterID.Unknown));
            foreach (TransmitterID id in new[] { TransmitterID.Left1, TransmitterID.Left4, TransmitterID.Right1, TransmitterID.Right4 })
                Assert.Equal(id, TransmitterUtil.GetIDForColor(TransmitterUtil.GetColorForID(id)));
            Assert.Equal(TransmitterColor.None, TransmitterUtil.GetColorForID(TransmitterID.IK1));
            Assert.Equal(TransmitterID.Unknown, TransmitterUtil.GetIDForColor(TransmitterColor.Magenta));
            Assert.True(TransmitterUtil.IsHandID(TransmitterID.Right4));
            Assert.False(TransmitterUtil.IsHandID(TransmitterID.IK1));
            Assert.True(TransmitterUtil.IsHandCategory(TransmitterCategory.LeftHand));
            Assert.NotEqual(TransmitterUtil.GetSignalID(TransmitterID.Left1, 1), TransmitterUtil.GetSignalID(TransmitterID.Left2, 1));
        }

        [Fact]
        public void SavedRecords()
        {
            // Scoreboards are keyed by name, and each score's name and time survive the round
            // trip.
            var scores = new HighscoresData();
            scores.scoreboards["race"] = new ScoreboardData();
            scores.scoreboards["race"].scores.Add(new ScoreData() { name = "A", time = 12.5f, bitCount = 3 });
            var loaded = RoundTrip(scores);
            Assert.Equal("A", loaded.scoreboards["race"].scores[0].name);
            Assert.Equal(12.5f, loaded.scoreboards["race"].scores[0].time);

            var tablet = RoundTrip(new TabletData() { localPosition = new Vector3(1, 2, 3), localRotation = new Quaternion(0, 0, 1, 0), isFloating = true });
            Assert.Equal((new Vector3(1, 2, 3), new Quaternion(0, 0, 1, 0), true), (tablet.localPosition, tablet.localRotation, tablet.isFloating));

            var transmitter = new TransmitterData(TransmitterID.Right1, "Arm", true);
            transmitter.actions.Add(new TransmitterActionData(4, "Grab", true));
            var loadedTransmitter = RoundTrip(transmitter);
            Assert.Equal(("Arm", true, "Grab", true), (loadedTransmitter.name, loadedTransmitter.playerModified, loadedTransmitter.actions[0].name, loadedTransmitter.actions[0].playerModified));

            // The script path and the one-port default of a created hub both survive saving.
            var hub = ScriptHubData.Create();
            hub.scriptData = new ScriptReferenceData(new QuickOption<ScriptLocation>(ScriptLocation.UserScript("walk.lua")));
            var loadedHub = RoundTrip(hub);
            Assert.True(loadedHub.scriptData.scriptPath.TryGetValue(out ScriptLocation location));
            Assert.Equal("walk.lua", location.relativePath);
            Assert.Equal(1, loadedHub.portData.PortCount);

            // Only the serializable target id is checked after the round trip; the runtime id set
            // here is not.
            Assert.Equal(7u, RoundTrip(new PortReference() { targetSerializableId = 7, targetRuntimeId = 9 }).targetSerializableId);
            var shadow = RoundTrip<ShadowSetting>(new ShadowSetting() { distance = 50, cascades = (UnityEngine.Rendering.Universal.ShadowCascadesOption)2 });
            Assert.Equal(50, shadow.distance);
            Assert.Equal(new Range(2, 3), RoundTrip(new Range(2, 3)));
            // Resolution converts to SerializedResolution, and its equality compares the refresh
            // rate too, so 60 and 30 differ. Equals(null) is false.
            SerializedResolution resolution = RoundTrip<SerializedResolution>(new Resolution() { width = 800, height = 600, refreshRate = 60 });
            Assert.True(resolution == new Resolution() { width = 800, height = 600, refreshRate = 60 });
            Assert.True(resolution != new Resolution() { width = 800, height = 600, refreshRate = 30 });
            Assert.False(resolution.Equals(null));
        }

        [Fact]
        public void OlderSavedRecordsLoad()
        {
            // Version-1 tablet text uses the pos, rot and float keys, which still load into the
            // current fields.
            TabletData tablet = null;
            Serializer.Read(ref tablet, @"{ ""$version"": 1, ""pos"": { ""x"": 1, ""y"": 2, ""z"": 3 }, ""rot"": { ""x"": 0, ""y"": 0, ""z"": 0, ""w"": 1 }, ""float"": true }");
            Assert.Equal((new Vector3(1, 2, 3), new Quaternion(0, 0, 0, 1)), (tablet.localPosition, tablet.localRotation));

            var transmitter = new TransmitterData();
            // Old transmitter and action records come back with playerModified false even though
            // the text says true, and the transmitter has no actions.
            Serializer.Read(ref transmitter, @"{ ""$version"": 1, ""id"": 16, ""name"": ""Arm"", ""playerModified"": true }");
            Assert.Equal((TransmitterID.Right1, false), (transmitter.id, transmitter.playerModified));
            Assert.Empty(transmitter.actions);

            var action = new TransmitterActionData();
            Serializer.Read(ref action, @"{ ""$version"": 1, ""name"": ""Jump"", ""inputCode"": 3, ""playerModified"": true }");
            Assert.Equal(("Jump", 3, false), (action.name, action.inputCode, action.playerModified));

            // All three older script-reference layouts resolve to the UserScripts root and
            // "walk.lua". In the two earlier ones the "scripts/" prefix on name is not kept in the
            // relative path.
            foreach (string old in new[] {
                @"{ ""$version"": 1, ""hasScript"": true, ""name"": ""scripts/walk.lua"" }",
                @"{ ""$version"": 2, ""hasScript"": true, ""name"": ""scripts/walk.lua"", ""wasOpen"": true }",
                @"{ ""$version"": 3, ""hasScript"": true, ""relativePath"": { ""root"": 0, ""path"": ""walk.lua"", ""id"": 0 }, ""wasOpen"": true }" })
            {
                var script = new ScriptReferenceData();
                Serializer.Read(ref script, old);
                Assert.True(script.scriptPath.TryGetValue(out ScriptLocation location));
                Assert.Equal((ScriptRootDir.UserScripts, "walk.lua"), (location.root, location.relativePath));
            }
            var none = new ScriptReferenceData();
            // hasScript false leaves the path empty even though a relativePath is present.
            Serializer.Read(ref none, @"{ ""$version"": 4, ""hasScript"": false, ""relativePath"": { ""path"": ""x"" } }");
            Assert.False(none.scriptPath.TryGetValue(out _));

            var ports = new PortAssignmentData() { PageNumber = 5 };
            // A version-1 port record sets the count to 3 and resets the preset page number of 5
            // to 0.
            Serializer.Read(ref ports, @"{ ""$version"": 1, ""count"": 3, ""pages"": 2 }");
            Assert.Equal((3, 0), (ports.PortCount, ports.PageNumber));

            var reader = new BoundsHolder();
            // Min (0, 0, 0) and max (2, 4, 6) give center (1, 2, 3); the box then survives saving
            // in the current layout unchanged.
            Serializer.Read(ref reader, @"{ ""$version"": 1, ""box"": { ""xMin"": 0, ""yMin"": 0, ""zMin"": 0, ""xMax"": 2, ""yMax"": 4, ""zMax"": 6 } }");
            Assert.Equal(new Vector3(1, 2, 3), reader.box.center);
            Assert.Equal(reader.box, RoundTrip(reader).box);
        }

        private class BoundsHolder : ISerializedObject, ISerializedVersion
        {
            public Bounds box;
            public ushort Version { get { return 2; } }
            /// <summary>
            /// Upgrade reads both the version-1 min/max text used in the test and the layout this
            /// class writes at version 2.
            /// </summary>
            public void Serialize(Serializer ioSerializer) { SerializedBounds.Upgrade(ioSerializer, 2, "box", ref box); }
        }

        [Fact]
        public void ScoreOrderAndTime()
        {
            // 125.5 seconds is 2 minutes, 5 seconds and 50 hundredths. 99999 seconds is 1666
            // minutes and 39 seconds, and the expected text shows the minutes capped at 99.
            Assert.Equal("02 : 05 . 50", ScoreData.FormatTime(125.5f));
            Assert.Equal("99 : 39 . 00", ScoreData.FormatTime(99999));
            var list = new List<ScoreData> {
                new ScoreData() { name = "slow", bitCount = 5, time = 20 },
                new ScoreData() { name = "few", bitCount = 2, time = 5 },
                new ScoreData() { name = "fast", bitCount = 5, time = 10 } };
            // Higher bitCount sorts first, so "few" with 2 comes last; among equal counts the
            // lower time wins, putting "fast" before "slow".
            list.Sort();
            Assert.Equal(new[] { "fast", "slow", "few" }, list.Select(s => s.name));
        }

        [Fact]
        public void SerializableWrappers()
        {
            var set = new SerializableSet<SerializableString>(new HashSet<SerializableString> { "a", "b" });
            // The target set starts from null and is filled by the read, which must restore both
            // entries and no others.
            var loadedSet = RoundTrip(set, new SerializableSet<SerializableString>(null));
            Assert.True(loadedSet.Contains("a") && loadedSet.Contains("b"));
            Assert.Equal(2, loadedSet.data.Count);

            var list = new SerializableList<SerializableString> { "x", "y" };
            Assert.Equal(new[] { "x", "y" }, RoundTrip(list).Select(s => (string)s));

            // The last two arguments name the key and value fields in the saved text; reading it
            // back into a default dictionary still recovers "k" to "v".
            var dict = new SerializableDictionary<SerializableString, SerializableString>(
                new Dictionary<SerializableString, SerializableString> { { "k", "v" } }, "name", "text");
            string text = Serializer.Write(dict);
            Assert.Contains("\"name\"", text);
            Assert.Contains("\"text\"", text);
            var loadedDict = new SerializableDictionary<SerializableString, SerializableString>();
            Serializer.Read(ref loadedDict, text);
            Assert.Equal("v", (string)loadedDict["k"]);

            // The product saves its two halves under the given field names and exposes them again
            // as outLeft and outRight.
            var product = RoundTrip(new SerializableProduct<SerializableString, SerializableString>("l", "r", "first", "second"));
            Assert.Equal(("l", "r"), ((string)product.outLeft, (string)product.outRight));
        }
    }
}
