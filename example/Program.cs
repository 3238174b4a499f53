/*
 * Registers localized names for modifier and space keys, then loads the hot-key and key-name
 * assets, applies one saved rebinding and prints each hot key with its key name and a hint built
 * from two of them. Next it resets game settings from the defaults asset, changes two values,
 * writes them as override text and reads that text back into fresh settings to show both values
 * survive. Last it prints the mass and cost multipliers for each mass variant tag.
 */
using System;
using BeauData;
using I2.Loc;
using Robo;
using UnityEngine;

namespace Robo.Example
{
    /// <summary>
    /// Does the engine's part for a few assets, then runs what the game does with them.
    /// </summary>
    public static class Program
    {
        // A player's saved rebinding: Grab Tool moved from G to S.
        private const string k_SavedOverrides = @"{ ""overrides"": [ { ""$version"": 2, ""code"": 1, ""key"": 63, ""modifiers"": 0, ""altKey"": 0, ""altModifiers"": 0 } ] }";

        public static void Main()
        {
            // The localization source the engine would load with the game.
            LocalizationManager.InitializeIfNeeded();
            // These terms go into the first language of the first source, so InitializeIfNeeded
            // must run first to make sure Sources[0] exists.
            foreach (var (term, name) in new[] { ("key/ctrl", "Ctrl"), ("key/cmd", "Cmd"), ("key/alt", "Alt"), ("key/shift", "Shift"), ("key/space", "Spacebar") })
                LocalizationManager.Sources[0].AddTerm(term).Languages[0] = name;

            Console.WriteLine("== Hot keys");
            var database = Resources.Load<HotKeysDatabase>("Input/HotKeysDatabase");
            var names = Resources.Load<KeyCodeNames>("Input/KeyCodeNames");
            HotKeyOverrideData saved = null;
            // saved starts null, so Read creates the override object from the text before
            // HotKeyBindings receives it.
            Serializer.Read(ref saved, k_SavedOverrides);
            var bindings = new HotKeyBindings(database, saved);
            foreach (var pair in bindings.hotKeys)
                Console.WriteLine("{0}: {1}{2}", pair.Key, names.GetName(pair.Value.Value), pair.Value.isRead ? "" : " (rebound)");
            Console.WriteLine(names.FormatTextWithNames("Hint: press {0} to grab a part and {1} to undo.", new[] { HotKeyCode.GrabTool, HotKeyCode.Undo }, bindings));

            Console.WriteLine("== Settings");
            var defaults = Resources.Load<DefaultSettings>("Settings/DefaultSettings");
            var settings = new GameSettingsProperties();
            // Reset fills every setting from the asset, so the next line prints the defaults
            // before the two changes below.
            defaults.Reset(settings);
            Console.WriteLine("defaults: sound volume {0}, undo limit {1}", settings.soundVolume.Value, settings.undoLimit.Value);
            settings.soundVolume.Value = 0.25f;
            settings.undoLimit.Value = 10;
            string text = Serializer.Write(new GameSettingsOverrideData(settings));
            Console.WriteLine("saved overrides: " + text);
            // loaded starts null so Read creates it, and Apply sets the fresh settings object,
            // which shows whether the changed values survived the text round trip.
            GameSettingsOverrideData loaded = null;
            Serializer.Read(ref loaded, text);
            var fresh = new GameSettingsProperties();
            loaded.Apply(fresh);
            Console.WriteLine("applied to fresh settings: sound volume {0}, undo limit {1}", fresh.soundVolume.Value, fresh.undoLimit.Value);

            Console.WriteLine("== Mass variants");
            // Enum.GetValues lists every MassVariantTag in order of its numeric value.
            foreach (MassVariantTag tag in Enum.GetValues(typeof(MassVariantTag)))
                Console.WriteLine("{0}: mass x{1}, cost x{2}", tag, MassVariantConfig.GetMassMultiplier(tag), MassVariantConfig.GetCostMultiplier(tag));
        }
    }
}
