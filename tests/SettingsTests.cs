/*
 * Checks the settings and hot-key layer against asset defaults loaded through Resources. The
 * settings tests reset a GameSettingsProperties from DefaultSettings, serialize only the changed
 * values into override data, and apply that data to fresh properties. The hot-key tests build
 * HotKeyBindings from the database plus saved overrides, read versioned key data, compute modifier
 * masks from held keys, and turn bindings into display names. Held keys and console output are
 * static state shared across tests.
 */
using System.Collections.Generic;
using BeauData;
using I2.Loc;
using UnityEngine;
using Xunit;

namespace Robo.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Both helpers load the asset again on each call, so every test reads the same stored
        /// defaults and database.
        /// </summary>
        private static DefaultSettings Defaults() { return Resources.Load<DefaultSettings>("Settings/DefaultSettings"); }
        private static HotKeysDatabase Database() { return Resources.Load<HotKeysDatabase>("Input/HotKeysDatabase"); }

        [Fact]
        public void DefaultSettingsResetEachGroup()
        {
            var defaults = Defaults();
            var settings = new GameSettingsProperties();
            // Each group reset is checked right after it runs, so one assertion block covers only
            // the fields that group should write.
            defaults.ResetAudio(settings);
            Assert.Equal((0.8f, 0.3f), (settings.soundVolume.Value, settings.musicVolume.Value));
            // ResetAudio is also expected to set isRead on the volume it writes.
            Assert.True(settings.soundVolume.isRead);
            defaults.ResetGameplay(settings);
            Assert.Equal("fr", settings.languageCode.Value);
            defaults.ResetVideo(settings);
            Assert.Equal((FullScreenMode.Windowed, 2, 1280), (settings.fullScreenMode.Value, settings.antialiasing.Value, settings.resolution.Value.width));
            defaults.ResetVRCameraStep(settings);
            Assert.Equal(5f, settings.vrTargetRadius.Value);
            Assert.True(settings.vrSmoothPivotTarget.Value);
            defaults.ResetVRCameraSmooth(settings);
            Assert.False(settings.vrSmoothPivotTarget.Value);
            defaults.ResetHUD(settings);
            Assert.Equal(JointMask.Surface, settings.jointMask.Value);
            Assert.True(settings.showGuideLines.Value);
        }

        [Fact]
        public void ResetCopiesEverySetting()
        {
            var settings = new GameSettingsProperties();
            Defaults().Reset(settings);
            // The single Reset call is expected to write values from every group at once, checked
            // here with one field from each group.
            Assert.Equal((0.8f, JointMask.Surface, 5f, 1280, "fr"), (settings.soundVolume.Value, settings.jointMask.Value, settings.vrTargetRadius.Value, settings.resolution.Value.width, settings.languageCode.Value));
            // The full Reset is expected to leave these flags false and the next two true,
            // independent of what the per-group resets asserted above.
            Assert.False(settings.showGuideLines.Value);
            Assert.False(settings.showCommandTips.Value);
            Assert.False(settings.saveOnContinue.Value);
            Assert.True(settings.showWorkshop.Value);
            Assert.True(settings.lockFollowUI.Value);
            Assert.Equal(Space.World, settings.vrGizmoToolSpace.Value);
        }

        [Fact]
        public void OverridesKeepOnlyChangedSettingsAndApply()
        {
            var settings = new GameSettingsProperties();
            // Starting from defaults means only the six assignments below differ from them.
            Defaults().Reset(settings);
            settings.saveOnContinue.Value = true;
            settings.undoLimit.Value = 10;
            settings.vrTargetRadius.Value = 7.5f;
            settings.languageCode.Value = "de";
            settings.desktopCameraMode.Value = (DesktopCameraMode)1;
            settings.resolution.Value = new SerializedResolution() { width = 640, height = 480, refreshRate = 75 };

            string text = Serializer.Write(new GameSettingsOverrideData(settings));
            GameSettingsOverrideData loaded = null;
            Serializer.Read(ref loaded, text);
            // Six fields were changed (saveOnContinue, undoLimit, vrTargetRadius, languageCode,
            // desktopCameraMode, resolution), so the keys array should have exactly six entries
            // and no unchanged setting.
            Assert.Equal(6, ((Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.Linq.JObject.Parse(text)["keys"]).Count);

            // Fresh properties are not reset, so any field missing from the override data keeps
            // its initial value.
            var fresh = new GameSettingsProperties();
            loaded.Apply(fresh);
            Assert.True(fresh.saveOnContinue.Value);
            Assert.Equal((10, 7.5f, "de", (DesktopCameraMode)1), (fresh.undoLimit.Value, fresh.vrTargetRadius.Value, fresh.languageCode.Value, fresh.desktopCameraMode.Value));
            Assert.Equal(new SerializedResolution() { width = 640, height = 480, refreshRate = 75 }, fresh.resolution.Value);
            // soundVolume was never changed, so it is not in the overrides, and fresh keeps 0.5
            // rather than the 0.8 default.
            Assert.Equal(0.5f, fresh.soundVolume.Value);
        }

        [Fact]
        public void OverridesSkipUnknownSettings()
        {
            GameSettingsOverrideData data = null;
            // The data names one setting that GameSettingsProperties lacks next to one it has.
            Serializer.Read(ref data, @"{ ""keys"": [ { ""name"": ""removedSetting"", ""type"": 1 }, { ""name"": ""undoLimit"", ""type"": 2 } ], ""removedSetting"": true, ""undoLimit"": 3 }");
            var settings = new GameSettingsProperties();
            // Apply is expected to log the unknown field and carry on, so undoLimit is still
            // applied afterwards.
            string log = TestSupport.CaptureConsole(() => data.Apply(settings));
            Assert.Contains("Unable to apply field removedSetting", log);
            Assert.Equal(3, settings.undoLimit.Value);
        }

        [Fact]
        public void HotKeyBindingsFromTheDatabaseAndOverrides()
        {
            HotKeyOverrideData saved = null;
            Serializer.Read(ref saved, @"{ ""overrides"": [ { ""$version"": 2, ""code"": 1, ""key"": 63, ""modifiers"": 2, ""altKey"": 0, ""altModifiers"": 8 },
                                                          { ""$version"": 2, ""code"": 249, ""key"": 63 } ] }");
            var db = Database();
            // Bindings start from the database and then take the saved overrides on top.
            var bindings = new HotKeyBindings(db, saved);
            Assert.Equal(KeyCode.S, bindings.hotKeys[HotKeyCode.GrabTool].Value.key);
            Assert.Equal((KeyCode.Z, ModifierMask.Control), (bindings.hotKeys[HotKeyCode.Undo].Value.key, bindings.hotKeys[HotKeyCode.Undo].Value.modifiers));
            // Neither Redo nor TESTENUM is expected to get an entry, so lookups of them must check
            // ContainsKey first.
            Assert.False(bindings.hotKeys.ContainsKey(HotKeyCode.Redo));
            Assert.False(bindings.hotKeys.ContainsKey(HotKeyCode.TESTENUM));

            var overrides = bindings.GetOverrides();
            // Only the GrabTool override differs from the database, so GetOverrides should return
            // that one entry and drop the other saved entry.
            var only = Assert.Single(overrides.overrides);
            Assert.Equal((HotKeyCode.GrabTool, ModifierMask.Shift), (only.code, only.altModifiers));

            bindings.Reset(db);
            // After Reset(db) nothing differs from the database, and GetOverrides returns null
            // instead of an empty list; the same holds for bindings built with no saved data.
            Assert.Null(bindings.GetOverrides());
            Assert.Equal(KeyCode.G, bindings.hotKeys[HotKeyCode.GrabTool].Value.key);
            Assert.Null(new HotKeyBindings(db, null).GetOverrides());
        }

        [Fact]
        public void VersionOneHotKeysLoadWithoutAltModifiers()
        {
            HotKeyOverrideData saved = null;
            // The version 1 record still sets altKey, but its altModifiers value is expected to be
            // ignored and read as None.
            Serializer.Read(ref saved, @"{ ""overrides"": [ { ""$version"": 1, ""code"": 1, ""key"": 63, ""modifiers"": 2, ""altKey"": 7, ""altModifiers"": 8 } ] }");
            HotKey key = saved.overrides[0];
            Assert.Equal((KeyCode.S, KeyCode.Space, ModifierMask.None), (key.key, key.altKey, key.altModifiers));

            HotKeyOverrideData again = null;
            // A round trip through Write and Read at the current version must keep altModifiers.
            Serializer.Read(ref again, Serializer.Write(new HotKeyOverrideData(new[] { new HotKey() { code = HotKeyCode.Copy, altModifiers = ModifierMask.Alt } })));
            Assert.Equal(ModifierMask.Alt, again.overrides[0].altModifiers);
        }

        [Fact]
        public void ModifierMaskFromHeldKeys()
        {
            // Held keys are static state, so the finally block releases them even if an assertion
            // fails.
            try
            {
                Input.HoldKey(KeyCode.LeftShift);
                // Shift alone gives an empty mask even though GetShift reports it held.
                Assert.Equal(ModifierMask.None, HotKey.GetModifierMask());
                Assert.True(HotKey.GetShift());
                Input.HoldKey(KeyCode.RightControl);
                Input.HoldKey(KeyCode.LeftApple);
                Assert.Equal(ModifierMask.Control | ModifierMask.Command | ModifierMask.Shift, HotKey.GetModifierMask());
                // GetModifiers is expected to match the held Control, Command and Shift even with
                // the cast value 16 added, but to reject Control alone.
                Assert.True(HotKey.GetModifiers(ModifierMask.Control | ModifierMask.Command | ModifierMask.Shift | (ModifierMask)16));
                Assert.False(HotKey.GetModifiers(ModifierMask.Control));
            }
            finally
            {
                Input.ReleaseKey(KeyCode.LeftShift);
                Input.ReleaseKey(KeyCode.RightControl);
                Input.ReleaseKey(KeyCode.LeftCommand);
            }
            Assert.Equal(ModifierMask.None, HotKey.GetModifierMask());
            // GetModifierFlag expectations: RightCommand gives Command with an empty mask,
            // LeftShift gives Shift only when the mask passed in is not empty, and a non-modifier
            // key gives None.
            Assert.Equal(ModifierMask.Command, HotKey.GetModifierFlag(KeyCode.RightCommand, ModifierMask.None));
            Assert.Equal(ModifierMask.None, HotKey.GetModifierFlag(KeyCode.LeftShift, ModifierMask.None));
            Assert.Equal(ModifierMask.Shift, HotKey.GetModifierFlag(KeyCode.LeftShift, ModifierMask.Alt));
            Assert.Equal(ModifierMask.None, HotKey.GetModifierFlag(KeyCode.A, ModifierMask.Alt));
        }

        [Fact]
        public void KeyNames()
        {
            // The terms are added to the first language of the first source, so modifier and Space
            // names come from these texts.
            LocalizationManager.InitializeIfNeeded();
            foreach (var (term, text) in new[] { ("key/ctrl", "Ctrl"), ("key/cmd", "Cmd"), ("key/alt", "Alt"), ("key/shift", "Shift"), ("key/space", "Spacebar") })
                LocalizationManager.Sources[0].AddTerm(term).Languages[0] = text;
            var names = Resources.Load<KeyCodeNames>("Input/KeyCodeNames");

            Assert.Equal("Ctrl Shift S", names.GetName(KeyCode.S, ModifierMask.Shift | ModifierMask.Control));
            // Names put modifiers in the fixed order Ctrl, Cmd, Alt, Shift, followed by the key,
            // whatever order the flags were combined in.
            Assert.Equal("Ctrl Cmd Alt Shift A", names.GetName(KeyCode.A, ModifierMask.All));
            Assert.Equal("Spacebar", names.GetName(KeyCode.Space));
            Assert.Equal("Enter", names.GetName(KeyCode.Return));
            // A key code past Mouse2 gives an empty string, but KeyCode.None with modifiers gives
            // null.
            Assert.Equal("", names.GetName(KeyCode.Mouse2 + 1));
            Assert.Equal("Q", names.GetName(KeyCode.Q, (ModifierMask)16));
            Assert.Null(names.GetName(KeyCode.None, ModifierMask.Control));
            var hotKey = new HotKey() { key = KeyCode.Z, modifiers = ModifierMask.Control, altKey = KeyCode.F1 };
            // GetName uses key and modifiers, and GetAltName uses only altKey, since altModifiers
            // is left unset.
            Assert.Equal(("Ctrl Z", "F1"), (names.GetName(hotKey), names.GetAltName(hotKey)));

            var bindings = new HotKeyBindings(Database(), null);
            Assert.Equal("Press [G] or [Ctrl Z]", names.FormatTextWithNames("Press {0} or {1}", new[] { HotKeyCode.GrabTool, HotKeyCode.Undo }, bindings));
            // Paste has no binding in the database, so its placeholder becomes empty brackets.
            Assert.Equal("[] then [Ctrl Z]", names.FormatTextWithNames("{0} then {1}", new[] { HotKeyCode.Paste, HotKeyCode.Undo }, bindings));
            // With no codes to insert, braces in the text are expected to pass through unchanged.
            Assert.Equal("Keep {braces}", names.FormatTextWithNames("Keep {braces}", new HotKeyCode[0], bindings));
        }
    }
}
