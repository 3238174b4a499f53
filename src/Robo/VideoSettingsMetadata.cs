/*
 * Holds, as an editor-created asset, the lists of choices offered for video settings, each pairing
 * a localized label with the value it applies, plus a recommended-quality text. Getters hand out
 * the serialized arrays themselves, so changes made through them alter the asset's data. A static
 * helper builds the native resolution of the main display, and ShadowSetting is a separate
 * serializable pair of shadow distance and cascade option saved through BeauData.
 */
using UnityEngine.Rendering.Universal;
using System;
using BeauData;
using I2.Loc;
using UnityEngine;
using UnityEngine.Serialization;

namespace Robo
{
    /// <summary>
    /// Settings on screen and video for the application
    /// </summary>
    [CreateAssetMenu(menuName = "Robo/Metadata/Video Settings Metadata", fileName = "VideoSettingsMetadata")]
    public class VideoSettingsMetadata : ScriptableObject
    {
        [SerializeField] private AntialiasingOption[] m_AntialiasingOptions;
        /// <summary>
        /// FormerlySerializedAs lets assets saved under the old field name load their data into
        /// this field.
        /// </summary>
        [SerializeField, FormerlySerializedAs("m_FullScreenModeNames")] private FullScreenModeOption[] m_FullScreenModeOptions;
        [SerializeField] private ShadowOption[] m_ShadowOptions;
        [SerializeField] private AmbientOcclusionOption[] m_AmbientOcclusionOptions;
        [SerializeField] private VSyncOption[] m_VSyncOptions;
        [SerializeField] private FrameRateOption[] m_FrameRateOptions;
        /// <summary>
        /// Profiles are expected to keep the custom entry at index 0 of this array.
        /// </summary>
        [SerializeField, Tooltip("Custom needs to be 0 in the array")] private ProfileOption[] m_ProfileOptions;
        [SerializeField] private LocalizedString m_RecommendedText;

        #region Data

        /// <summary>
        /// List of antialiasing options.
        /// </summary>
        public AntialiasingOption[] antialiasingOptions
        {
            get { return m_AntialiasingOptions; }
        }

        /// <summary>
        /// List of fullscreen mode options.
        /// </summary>
        public FullScreenModeOption[] fullScreenModeOptions
        {
            get { return m_FullScreenModeOptions; }
        }

        /// <summary>
        /// List of shadow options.
        /// </summary>
        public ShadowOption[] shadowOptions
        {
            get { return m_ShadowOptions; }
        }

        /// <summary>
        /// List of ambient occlusion modes.
        /// </summary>
        public AmbientOcclusionOption[] ambientOcclusionOptions
        {
            get { return m_AmbientOcclusionOptions; }
        }

        /// <summary>
        /// List of vsync modes.
        /// </summary>
        public VSyncOption[] vsyncOptions
        {
            get { return m_VSyncOptions; }
        }

        /// <summary>
        /// List of frame rate targets.
        /// </summary>
        public FrameRateOption[] frameRateOptions
        {
            get { return m_FrameRateOptions; }
        }

        /// <summary>
        /// List of quality profiles.
        /// </summary>
        public ProfileOption[] profileOptions
        {
            get { return m_ProfileOptions; }
        }

        /// <summary>
        /// Recommended Text for high quality settings.
        /// </summary>
        public string recommendedText
        {
            // The LocalizedString becomes its translated text through its implicit string
            // conversion, as do the name getters of the option structs below.
            get { return m_RecommendedText; }
        }

        #endregion // Data

        #region Get

        /// <summary>
        /// Retrieves the native resolution of the main display.
        /// </summary>
        static public Resolution GetNativeResolution()
        {
            // Width and height come from the display's system size, the monitor's native size
            // regardless of the current window or fullscreen resolution, while the refresh rate
            // comes from Screen.currentResolution.
            Display disp = Display.main;
            return new Resolution { width = disp.systemWidth, height = disp.systemHeight, refreshRate = Screen.currentResolution.refreshRate };
        }

        #endregion // Get

        /// <summary>
        /// Pairs a localized label with the Unity FullScreenMode it selects.
        /// </summary>
        [Serializable]
        public struct FullScreenModeOption
        {
            public LocalizedString locName;
            public FullScreenMode mode;

            public string name { get { return locName; } }
        }

        [Serializable]
        public struct AntialiasingOption
        {
            public LocalizedString locName;
            public int samples;

            public string name { get { return locName; } }
        }

        /// <summary>
        /// Bundles a quality level with the shadow distance and URP cascade option that go with it.
        /// </summary>
        [Serializable]
        public struct ShadowOption
        {
            public LocalizedString locName;
            public Quality quality;
            public float distance;
            public ShadowCascadesOption cascades;
            
            public string name { get { return locName; } }
        }

        [Serializable]
        public struct AmbientOcclusionOption
        {
            public LocalizedString locName;
            public Quality quality;
            
            public string name { get { return locName; } }
        }

        [Serializable]
        public struct VSyncOption
        {
            public LocalizedString locName;
            public int count;
            
            public string name { get { return locName; } }
        }

        [Serializable]
        public struct FrameRateOption
        {
            /// <summary>
            /// Unlike the other options, this label is exposed as additionalText rather than name.
            /// </summary>
            public LocalizedString locText;
            public int rate;
            
            public string additionalText { get { return locText; } }
        }

        [Serializable]
        public struct ProfileOption
        {
            public LocalizedString locName;
            
            /// <summary>
            /// Plain indices, named for the shadow, antialiasing and ambient occlusion lists;
            /// nothing here checks them against those arrays' lengths.
            /// </summary>
            public int ShadowsOptionIndex;
            public int AntiAliasingOptionIndex;
            public int AmbientOcclusionOptionIndex;
            
            public string name { get { return locName; } }
        }
    }

    [Serializable]
    public struct ShadowSetting : ISerializedObject, ISerializedVersion
    {
        public float distance;
        public ShadowCascadesOption cascades;

        /// <summary>
        /// Version 1; Serialize writes distance under "distance" and cascades as an enum under
        /// "cascades".
        /// </summary>
        ushort ISerializedVersion.Version
        {
            get { return 1; }
        }

        void ISerializedObject.Serialize(Serializer ioSerializer)
        {
            ioSerializer.Serialize("distance", ref distance);
            ioSerializer.Enum("cascades", ref cascades);
        }
    }
}
