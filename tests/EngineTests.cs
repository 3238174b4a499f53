using System;
using System.IO;
using System.Linq;
using Algebraic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Robo.Tests
{
    public class EngineTests
    {
        [Fact]
        public void RollingSumDropsValuesOlderThanTheWindow()
        {
            // The window is 1 second: at 0.6 both values count, 2 + 3 = 5; at 1.2 the value added
            // at 0 is over a second old and drops, leaving 3; at 3 both are gone.
            var sum = new RollingSum(1);
            Time.time = 0;
            sum.Add(2);
            Time.time = 0.5f;
            sum.Add(3);
            Time.time = 0.6f;
            Assert.Equal(5, sum.Read());
            Time.time = 1.2f;
            Assert.Equal(3, sum.Read());
            Time.time = 3;
            Assert.Equal(0, sum.Read());
        }

        [Fact]
        public void RollingSumClampDropsOldestValues()
        {
            // The clock stays at 0 so nothing ages out; Clamp(4) drops the oldest values until the
            // total fits, since dropping 1 leaves 5, still above 4, and dropping 2 leaves 3.
            Time.time = 0;
            var sum = new RollingSum(10);
            sum.Add(1);
            sum.Add(2);
            sum.Add(3);
            sum.Clamp(4);
            Assert.Equal(3, sum.Read());
            sum.Reset();
            Assert.Equal(0, sum.Read());
        }

        private static LowPassFilter<float> RisingFilter()
        {
            // Weights come from a curve rising linearly from 0 to 1, applied by multiplication and
            // summed from 0; the last argument is 4.
            return new LowPassFilter<float>((w, v) => w * v, (a, b) => a + b, 0, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)), 4);
        }

        [Fact]
        public void LowPassFilterWeightsByAge()
        {
            var filter = RisingFilter();
            foreach (float v in new[] { 1f, 2f, 3f, 4f })
                filter.Insert(v);
            // Newer samples weigh more, so 1 to 4 gives 3.125, above their plain mean 2.5; after 5
            // arrives the result, 4.125, matches a second filter whose older 9s have left, so only
            // the last four samples count.
            Assert.Equal(3.125f, filter.GetValue(), 4);
            filter.Insert(5);
            Assert.Equal(4.125f, filter.GetValue(), 4);

            var other = RisingFilter();
            foreach (float v in new[] { 9f, 9f, 9f, 2f, 3f, 4f, 5f })
                other.Insert(v);
            Assert.Equal(4.125f, other.GetValue(), 4);
        }

        [Fact]
        public void LowPassFilterRefusesAFlatCurve()
        {
            // A curve that is zero at every key is rejected with ArgumentException when the filter
            // is built.
            Assert.Throws<ArgumentException>(() => new LowPassFilter<float>((w, v) => w * v, (a, b) => a + b, 0, new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0)), 4));
        }

        [Fact]
        public void LocalizationAndStrings()
        {
            // CleanKey prefixes the category, lowercases, turns the separators into single
            // underscores and drops punctuation: Red - Blue/Green! becomes red_blue_green.
            Assert.Equal("Parts/red_blue_green", LocalizeUtil.CleanKey("Parts", "Red - Blue/Green!"));

            string text = "Hello";
            LocalizedString loc = default;
            // Text equal to the term's translation succeeds: the raw text is cleared and the
            // localized string points at test/greeting, which resolves to Hello.
            Assert.True(LocalizeUtil.LocalizeString("test/greeting", ref text, ref loc));
            Assert.Null(text);
            Assert.Equal("Hello", (string)loc);

            string other = "Bye";
            LocalizedString otherLoc = default;
            // Different text under the same key gets the numbered term test/greeting 1 rather than
            // overwriting the existing one, while text equal to the existing translation reuses
            // the plain term.
            LocalizeUtil.LocalizeString("test/greeting", ref other, ref otherLoc);
            Assert.Equal("test/greeting 1", otherLoc.mTerm);
            Assert.Equal("Hello", (string)new LocalizedString() { mTerm = "test/greeting" });
            string same = "Hello";
            LocalizeUtil.LocalizeString("test/greeting", ref same, ref otherLoc);
            Assert.Equal("test/greeting", otherLoc.mTerm);
            // An empty key is refused.
            Assert.False(LocalizeUtil.LocalizeString("", ref same, ref otherLoc));

            // A non-empty raw string passes only with a set localized string; an empty one passes
            // without.
            Assert.True(LocalizeUtil.ValidateString("raw", loc));
            Assert.False(LocalizeUtil.ValidateString("raw", default(LocalizedString)));
            Assert.True(LocalizeUtil.ValidateString("", default(LocalizedString)));

            // A trailing number is bumped (9 to 10) or a 1 is appended; the 11-digit run in
            // Bot99999999999 cannot fit in an int, and the name gets " 1" appended as if it had no
            // number.
            Assert.Equal("Part 10", StringUtil.IncrementName("Part 9"));
            Assert.Equal("Part 1", StringUtil.IncrementName("Part"));
            Assert.Equal("Bot99999999999 1", StringUtil.IncrementName("Bot99999999999"));
            // TryParseIntAtEnd also returns how many digits the trailing number had.
            Assert.True(StringUtil.TryParseIntAtEnd("abc42", out int number, out int digits));
            Assert.Equal((42, 2), (number, digits));
            Assert.Equal("b", "".ifNullOrEmpty("b"));

            // HotKeyMetadata resolves its display name through the same test/greeting term.
            Assert.Equal("Hello", new HotKeyMetadata("test/greeting").displayName);
        }

        [Fact]
        public void TruncatedTextFitsTheRect()
        {
            // The stand-in renderer advances 10 pixels a character; the rect is 100 wide.
            var label = new Text();
            label.rectTransform.rect = new Rect(0, 0, 100, 20);
            // Short needs 50 pixels and comes back unchanged; the long text needs 220, and the
            // result keeps eight characters plus the ellipsis, 90 pixels in all.
            Assert.Equal("Short", label.GetTruncatedText("Short"));
            Assert.Equal("Hello Wo…", label.GetTruncatedText("Hello World, long text"));
            Assert.Equal("", label.GetTruncatedText(""));

            var field = new InputField();
            field.textComponent.rectTransform.rect = new Rect(0, 0, 100, 20);
            // SetTruncatedText measures against the field's text component's rect and writes the
            // cut text into the field.
            field.SetTruncatedText("A name too long to fit");
            Assert.Equal("A name t…", field.text);
        }

        [Fact]
        public void GridBounds()
        {
            // Grid bounds count cells inclusively, so size is max - min + 1 per axis (5-2+1 = 4,
            // 1-0+1 = 2, 2-0+1 = 3), and the center is the plain midpoint of min and max.
            var bounds = new GridBounds(new Vector3(2, 0, 0), new Vector3(5, 1, 2));
            Assert.Equal(new Vector3(4, 2, 3), bounds.size);
            Assert.Equal(new Vector3(3.5f, 0.5f, 1), bounds.center);
            // Clamp limits each axis to the bounds: 9 becomes 5, -1 becomes 0, and 1 is kept.
            Assert.Equal(new Vector3(5, 0, 1), bounds.Clamp(new Vector3(9, -1, 1)));

            // (0, s, 0, s) with s = √0.5 turns 90 degrees about Y, taking (2, 1, 1) to (1, 1, -2);
            // the corners are then sorted into min (0, 0, -2) and max (1, 1, 0).
            float s = (float)Math.Sqrt(0.5);
            GridBounds rotated = new Quaternion(0, s, 0, s) * new GridBounds(Vector3.zero, new Vector3(2, 1, 1));
            AssertNear(new Vector3(0, 0, -2), rotated.min);
            AssertNear(new Vector3(1, 1, 0), rotated.max);

            // Adding or subtracting a vector shifts both corners, so min (2, 0, 0) becomes (3, 1,
            // 1) or (1, -1, -1).
            Assert.Equal(new Vector3(3, 1, 1), (bounds + new Vector3(1, 1, 1)).min);
            Assert.Equal(new Vector3(1, -1, -1), (bounds - new Vector3(1, 1, 1)).min);
            // Lerp at 0.5 from the zero bounds puts min halfway from (0, 0, 0) to (2, 0, 0).
            Assert.Equal(new Vector3(1, 0, 0), global::Robo.GridBounds.Lerp(global::Robo.GridBounds.zero, bounds, 0.5f).min);

            var other = new GridBounds(new Vector3(-1, 0, 0), new Vector3(0, 4, 0));
            // Extend gives the smallest bounds holding both, min (-1, 0, 0) and max (5, 4, 2), and
            // the ref overload writes the same result in place.
            var grown = bounds.Extend(other);
            Assert.Equal((new Vector3(-1, 0, 0), new Vector3(5, 4, 2)), (grown.min, grown.max));
            var inPlace = bounds;
            global::Robo.GridBounds.Extend(ref inPlace, ref other);
            Assert.Equal(grown, inPlace);
            // Extending by a point grows only the axes it lies outside, here y to 9.
            var point = new Vector3(0, 9, 0);
            Assert.Equal(new Vector3(5, 9, 2), bounds.Extend(point).max);
            global::Robo.GridBounds.Extend(ref inPlace, ref point);
            Assert.Equal(new Vector3(5, 9, 2), inPlace.max);

            // Engine Bounds get extents (1.5, 0.5, 1), half of max - min rather than half the
            // inclusive size, and converting back restores the same grid bounds.
            Bounds engineBounds = bounds;
            Assert.Equal(new Vector3(1.5f, 0.5f, 1), engineBounds.extents);
            GridBounds back = engineBounds;
            Assert.Equal(bounds, back);
        }

        private static void AssertNear(Vector3 inExpected, Vector3 inActual)
        {
            Assert.Equal(inExpected.x, inActual.x, 4);
            Assert.Equal(inExpected.y, inActual.y, 4);
            Assert.Equal(inExpected.z, inActual.z, 4);
        }

        [Fact]
        public void MassVariantsFromTheShippedAsset()
        {
            // Unspecified gets mass multiplier 1, the same as Medium, and NUM_MASS_TAGS counts
            // three tags.
            Assert.Equal(0.2f, MassVariantConfig.GetMassMultiplier(MassVariantTag.Light));
            Assert.Equal(0.5f, MassVariantConfig.GetCostMultiplier(MassVariantTag.Light));
            Assert.Equal(1f, MassVariantConfig.GetMassMultiplier(MassVariantTag.Medium));
            Assert.Equal(2f, MassVariantConfig.GetMassMultiplier(MassVariantTag.Heavy));
            Assert.Equal(1.5f, MassVariantConfig.GetCostMultiplier(MassVariantTag.Heavy));
            Assert.Equal(1f, MassVariantConfig.GetMassMultiplier(MassVariantTag.Unspecified));
            Assert.Equal(3, MassVariantConfig.NUM_MASS_TAGS);
        }

        [Fact]
        public void ConfigAssetsLoad()
        {
            // Each Load reads Config/<name>.json under the program's Resources folder, so these
            // asserts pin the contents of those files.
            var menu = Resources.Load<ContextHotKeyMenuConfig>("Config/ContextMenuConfig");
            Assert.Equal("joint/turn", menu.GetJointTypeLocalizationOption(JointType.Rotate).mTerm);
            Assert.Equal("joint/fixed", menu.GetJointTypeLocalizationOption(JointType.Fixed).mTerm);
            Assert.Equal("joint/disconnected", menu.GetJointTypeLocalizationOption(JointType.RotateLimited).mTerm);
            var entry = menu.ContextMenuData.Single();
            Assert.Equal(ContextHotKeyMenuData.HotKeyMenuAction.Undo, entry.MenuAction);
            Assert.Equal(new[] { ContextHotKeyMenuData.HotKeyMenuContext.Any }, entry.ActiveHotKeyContexts);

            var tools = Resources.Load<VRToolResources>("Config/VRToolResources");
            // A lock value with no icon gives null, and an out-of-range value such as 8 gets the
            // same icon as None.
            Assert.True(tools.selectToolUI.upIcon.isToggle);
            Assert.Equal(new Color(1, 0, 0, 1), tools.GetPlayerTransformLockIcon(VRTransformLock.Rotate).color);
            Assert.Null(tools.GetPlayerTransformLockIcon(VRTransformLock.Translate));
            Assert.Same(tools.GetPlayerTransformLockIcon(VRTransformLock.None), tools.GetPlayerTransformLockIcon((VRTransformLock)8));

            // The manager is initialized before its first source takes the tag/fast term, which
            // GetString then translates; an unknown id gives Missing Tag, and Guid.Empty falls in
            // the Other category.
            LocalizationManager.InitializeIfNeeded();
            LocalizationManager.Sources[0].AddTerm("tag/fast").Languages[0] = "Fast";
            var library = Resources.Load<RobotTagLibrary>("Config/RobotTagLibrary");
            var fast = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            Assert.True(library.GetTag(fast, out RobotTag tag));
            Assert.Equal(fast, tag.id);
            Assert.Equal("Fast", library.GetString(fast));
            Assert.Equal("Missing Tag", library.GetString(Guid.NewGuid()));
            Assert.Equal(RobotTag.Category.Trait, library.GetCatergory(new Guid("7c9e6679-7425-40de-944b-e07fc1f90ae7")));
            Assert.Equal(RobotTag.Category.Other, library.GetCatergory(Guid.Empty));
            var traits = new System.Collections.Generic.List<RobotTag>();
            library.GetTags(RobotTag.Category.Trait, traits);
            Assert.Single(traits);

            var video = Resources.Load<VideoSettingsMetadata>("Config/VideoSettingsMetadata");
            Assert.Equal(FullScreenMode.Windowed, video.fullScreenModeOptions[0].mode);
            Assert.Equal(80, video.shadowOptions[0].distance);
            // Width and height come from the main display, 2560 by 1440, while the refresh rate
            // comes from the current screen mode, 144, not its 1280 by 720 size.
            Display.main.systemWidth = 2560;
            Display.main.systemHeight = 1440;
            Screen.currentResolution = new Resolution() { width = 1280, height = 720, refreshRate = 144 };
            Resolution native = VideoSettingsMetadata.GetNativeResolution();
            Assert.Equal((2560, 1440, 144), (native.width, native.height, native.refreshRate));

            var manifest = Resources.Load<StreamingAssetsManifest>("Config/StreamingAssetsManifest");
            // fullPath joins the relative path onto the StreamingAssets folder with a forward
            // slash.
            Assert.Equal(Path.Combine(AppContext.BaseDirectory, "StreamingAssets") + "/robots/walker.json", manifest.prebuiltRobots[0].fullPath);

            var hud = Resources.Load<ContextHotKeyHUDData>("Config/ContextHotKeyHUDData");
            Assert.Equal(new[] { HotKeyCode.Undo }, hud.HotKeyCodes);
            // LocalizedTip yields its term, hud/tip, through TryGetValue.
            Assert.True(hud.LocalizedTip.TryGetValue(out string tip) && tip == "hud/tip");

            Assert.Equal("ugc/timeout", Resources.Load<SteamResultMessageConfig>("Config/ResultMessageConfig").Timeout.mTerm);
            var physics = Resources.Load<RobotPhysicsSettingsObject>("Config/RobotPhysicsSettings").solverSettings;
            Assert.Equal((12, 3f), (physics.maxIterations, physics.lossMultiplier));
            Assert.Equal(4, Resources.Load<SignalMetadata>("Config/SignalMetadata").signal);

            object scene = new ScenePath();
            // FromJsonOverwrite fills an existing object, and the m_AssetGUID key surfaces as the
            // assetGUID property.
            JsonUtility.FromJsonOverwrite("{ \"relativePath\": \"Scenes/Main\", \"m_AssetGUID\": \"g\" }", scene);
            Assert.Equal(("Scenes/Main", "g"), (((ScenePath)scene).relativePath, ((ScenePath)scene).assetGUID));

            // A path with no JSON file gives null rather than throwing.
            Assert.Null(Resources.Load<SignalMetadata>("Config/Missing"));
        }
    }
}
