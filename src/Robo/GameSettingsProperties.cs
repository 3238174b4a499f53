/*
 * Holds every player-facing and session-only game setting as a Property wrapper field with its
 * default value, grouped into audio, build display, VR, desktop, video and language sections.
 * Callers reach each setting through a getter that returns the wrapper object itself, so all reads
 * and writes go through that one shared Property rather than a copied value. The fields marked
 * [SerializeField] are written by Unity's serializer, and they are exactly the set whose getters
 * carry [GameSettingsOverride]. The [NonSerialized] toggles are not written, so every new instance
 * starts them at the defaults given here. The Copy methods pull values from another instance
 * section by section with SetReadValue, and Copy covers exactly the serialized set.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace Robo
{
    /// <summary>
    /// [Serializable] lets Unity embed this class as a field of another object and write the
    /// [SerializeField] members below with it.
    /// </summary>
    [Serializable]
    public sealed class GameSettingsProperties
    {
        #region Audio

        /// <summary>
        /// [Header] only adds a heading in Unity's Inspector; it has no effect at runtime.
        /// </summary>
        [Header("Audio")]
        [SerializeField] private FloatProperty m_SoundVolume = new FloatProperty(0.5f);
        [SerializeField] private FloatProperty m_MusicVolume = new FloatProperty(0.5f);

        /// <summary>
        /// The getter returns the wrapper object, not its value. A caller that keeps the reference
        /// sees later Copy calls and can also write the setting through it.
        /// </summary>
        [GameSettingsOverride]
        public FloatProperty soundVolume { get { return m_SoundVolume; } }

        [GameSettingsOverride]
        public FloatProperty musicVolume { get { return m_MusicVolume; } }

        /// <summary>
        /// Copies audio properties.
        /// </summary>
        public void CopyAudio(GameSettingsProperties inOther)
        {
            // Copies go through SetReadValue, the same call HotKeyBindings uses when loading a
            // database default that GetOverrides must not report as changed.
            soundVolume.SetReadValue(inOther.soundVolume.Value);
            musicVolume.SetReadValue(inOther.musicVolume.Value);
        }

        #endregion // Audio

        #region Displays

        
        /// <summary>
        /// These are concrete, non-generic Property subclasses, one per enum type, so each can be
        /// declared as a [Serializable] field. One constructor takes no value, and the other passes
        /// a default to the base Property.
        /// </summary>
        [Serializable] public sealed class JointMaskProperty : Property<JointMask> { public JointMaskProperty() { } public JointMaskProperty(JointMask inValue) : base(inValue) { } }
        [Serializable] public sealed class SpaceProperty : Property<Space> { public SpaceProperty() { } public SpaceProperty(Space inValue) : base(inValue) { } }
        [Serializable] public sealed class DesktopCameraModeProperty : Property<DesktopCameraMode> { public DesktopCameraModeProperty() { } public DesktopCameraModeProperty(DesktopCameraMode inValue) : base(inValue) { } }

        [Header("Build")]
        [SerializeField] private JointMaskProperty m_JointMask = new JointMaskProperty(JointMask.All);
        [SerializeField] private BoolProperty m_ShowAdvancedProperties = new BoolProperty(false);
        [SerializeField] private BoolProperty m_ShowJointsGuide = new BoolProperty(true);
        [SerializeField] private BoolProperty m_ShowBuildZoneBounds = new BoolProperty(true);
        [SerializeField] private BoolProperty m_showGuideLines = new BoolProperty(true);
        [SerializeField] private BoolProperty m_ShowRodXRays = new BoolProperty(true);
        [SerializeField] private BoolProperty m_ShowTooltipGuides = new BoolProperty(true);
        [SerializeField] private BoolProperty m_ShowCommandTips = new BoolProperty(true);
        [SerializeField] private IntProperty m_UndoLimit = new IntProperty(25);
        [SerializeField] private BoolProperty m_saveOnContinue = new BoolProperty(true);
        [SerializeField] private BoolProperty m_showWorkshop = new BoolProperty(false);
        /// <summary>
        /// These are session-only toggles. [NonSerialized] keeps them out of saved settings, none
        /// of their getters carries [GameSettingsOverride], and Copy does not touch them. Of the
        /// eight in this group, only enforceBuildZoneBounds starts true.
        /// </summary>
        [NonSerialized] private BoolProperty m_RequireBatteries = new BoolProperty(false);                 // non-serialized
        [NonSerialized] private BoolProperty m_RequireMicrocontrollers = new BoolProperty(false);          // non-serialized
        [NonSerialized] private BoolProperty m_FreeLookCamKeepsPosition = new BoolProperty(false);         // non-serialized
        [NonSerialized] private BoolProperty m_SkipLevelIntros = new BoolProperty(false);                  // non-serialized
        [NonSerialized] private BoolProperty m_EnforceBuildZoneBounds = new BoolProperty(true);            // non-serialized
        [NonSerialized] private BoolProperty m_SkipRobotValidation = new BoolProperty(false);              // non-serialized
        [NonSerialized] private BoolProperty m_DisplayHumanDebugStates = new BoolProperty(false);          // non-serialized
        [NonSerialized] private BoolProperty m_GreenScreen = new BoolProperty(false);                      // non-serialized

        [GameSettingsOverride]
        public JointMaskProperty jointMask { get { return m_JointMask; } }

        [GameSettingsOverride]
        public BoolProperty showAdvancedProperties { get { return m_ShowAdvancedProperties; } }

        [GameSettingsOverride]
        public BoolProperty showJointsGuide { get { return m_ShowJointsGuide; } }

        [GameSettingsOverride]
        public BoolProperty showBuildZoneBounds { get { return m_ShowBuildZoneBounds; } }

        [GameSettingsOverride]
        public BoolProperty showGuideLines { get { return m_showGuideLines; } }

        [GameSettingsOverride]
        public BoolProperty showRodXRays { get { return m_ShowRodXRays; } }

        [GameSettingsOverride]
        public BoolProperty showTooltipGuides { get { return m_ShowTooltipGuides; } }

        [GameSettingsOverride]
        public BoolProperty showCommandTips { get { return m_ShowCommandTips; } }

        [GameSettingsOverride]
        public IntProperty undoLimit { get { return m_UndoLimit; } }

        [GameSettingsOverride]
        public BoolProperty saveOnContinue { get { return m_saveOnContinue; } }

        [GameSettingsOverride]
        public BoolProperty showWorkshop { get { return m_showWorkshop; } }

        public BoolProperty requireBatteries { get { return m_RequireBatteries; } }

        public BoolProperty requireMicrocontrollers { get { return m_RequireMicrocontrollers; } }

        public BoolProperty freeLookCamKeepsPosition { get { return m_FreeLookCamKeepsPosition; } }

        public BoolProperty skipLevelIntros { get { return m_SkipLevelIntros; } }

        public BoolProperty enforceBuildZoneBounds { get { return m_EnforceBuildZoneBounds; } }

        public BoolProperty skipRobotValidation { get { return m_SkipRobotValidation; } }

        public BoolProperty displayHumanDebugStates { get { return m_DisplayHumanDebugStates; } }

        public BoolProperty greenScreen { get { return m_GreenScreen; } }

        /// <summary>
        /// This private field has neither [SerializeField] nor [NonSerialized]. Unity's serializer
        /// skips private fields without [SerializeField], so it is not saved either, and Copy
        /// leaves it alone.
        /// </summary>
        private BoolProperty m_ShowExportButtons = new BoolProperty(false);
        public BoolProperty showExportButtons { get { return m_ShowExportButtons; } }
        
        [NonSerialized] private BoolProperty m_SaveRobotsWithLocalizedKeys = new BoolProperty(false); // non-serialized
        public BoolProperty saveRobotsWithLocalizedKeys { get { return m_SaveRobotsWithLocalizedKeys; } }
        
        /// <summary>
        /// Unlike the other session-only flags around it, this one starts true.
        /// </summary>
        [NonSerialized] private BoolProperty m_LocalizeKeysOnLoadingDevBots = new BoolProperty(true); // non-serialized
        public BoolProperty localizeKeysOnLoadingDevBots { get { return m_LocalizeKeysOnLoadingDevBots; } }
        
        /// <summary>
        /// Copies HUD properties.
        /// </summary>
        public void CopyHUD(GameSettingsProperties inOther)
        {
            // Copies six of the build display toggles, every VR setting except lockFollowUI, and
            // both desktop settings. undoLimit, showGuideLines, showCommandTips, saveOnContinue,
            // showWorkshop and lockFollowUI keep this instance's values.
            jointMask.SetReadValue(inOther.jointMask.Value);
            showAdvancedProperties.SetReadValue(inOther.showAdvancedProperties.Value);
            showJointsGuide.SetReadValue(inOther.showJointsGuide.Value);
            showBuildZoneBounds.SetReadValue(inOther.showBuildZoneBounds.Value);
            showRodXRays.SetReadValue(inOther.showRodXRays.Value);
            showTooltipGuides.SetReadValue(inOther.showTooltipGuides.Value);

            vrGizmoToolSpace.SetReadValue(inOther.vrGizmoToolSpace.Value);
            vrTargetMode.SetReadValue(inOther.vrTargetMode.Value);
            vrTargetRadius.SetReadValue(inOther.vrTargetRadius.Value);
            vrTargetHeight.SetReadValue(inOther.vrTargetHeight.Value);
            vrAutoStepTargetRotation.SetReadValue(inOther.vrAutoStepTargetRotation.Value);
            vrTargetAngle.SetReadValue(inOther.vrTargetAngle.Value);
            vrStepPivotTarget.SetReadValue(inOther.vrStepPivotTarget.Value);
            vrTargetUI.SetReadValue(inOther.vrTargetUI.Value);
            vrSmoothTargetRotation.SetReadValue(inOther.vrSmoothTargetRotation.Value);
            vrSmoothPivotTarget.SetReadValue(inOther.vrSmoothPivotTarget.Value);
            desktopGizmoToolSpace.SetReadValue(inOther.desktopGizmoToolSpace.Value);
            desktopCameraMode.SetReadValue(inOther.desktopCameraMode.Value);
        }

        #endregion // Displays

        #region VR

        [Serializable] public sealed class VRTargetModeProperty : Property<VRTargetMode> { public VRTargetModeProperty() { } public VRTargetModeProperty(VRTargetMode inValue) : base(inValue) { } }

        [Header("VR")]
        [SerializeField] private SpaceProperty m_VRGizmoToolSpace = new SpaceProperty(Space.Self);
        [SerializeField] private BoolProperty m_LockFollowUI = new BoolProperty(false);
        /// <summary>
        /// StepFollow is the default. The radius, height, angle, auto-rotation, pivot-step and
        /// target-UI fields below are the group CopyVRCameraStep moves together with the mode. The
        /// two smooth flags are the group CopyVRCameraSmooth moves.
        /// </summary>
        [SerializeField] private VRTargetModeProperty m_VRTargetMode = new VRTargetModeProperty(VRTargetMode.StepFollow);
        [SerializeField] private FloatProperty m_VRTargetRadius = new FloatProperty(3);
        [SerializeField] private FloatProperty m_VRTargetHeight = new FloatProperty(2);
        [SerializeField] private BoolProperty m_VRAutoStepTargetRotation = new BoolProperty(true);
        [SerializeField] private FloatProperty m_VRTargetAngle = new FloatProperty(100);
        [SerializeField] private BoolProperty m_VRPivotTargetStep = new BoolProperty(true);
        [SerializeField] private BoolProperty m_VRTargetUI = new BoolProperty(true);
        [SerializeField] private BoolProperty m_VRSmoothTargetRotation = new BoolProperty(false);
        [SerializeField] private BoolProperty m_VRPivotTargetSmooth = new BoolProperty(true);

        [GameSettingsOverride]
        public SpaceProperty vrGizmoToolSpace { get { return m_VRGizmoToolSpace; } }

        [GameSettingsOverride]
        public BoolProperty lockFollowUI { get { return m_LockFollowUI; } }

        [GameSettingsOverride]
        public VRTargetModeProperty vrTargetMode { get { return m_VRTargetMode; } }

        [GameSettingsOverride]
        public FloatProperty vrTargetRadius { get { return m_VRTargetRadius; } }

        [GameSettingsOverride]
        public FloatProperty vrTargetHeight { get { return m_VRTargetHeight; } }

        [GameSettingsOverride]
        public BoolProperty vrAutoStepTargetRotation { get { return m_VRAutoStepTargetRotation; } }

        [GameSettingsOverride]
        public FloatProperty vrTargetAngle { get { return m_VRTargetAngle; } }

        /// <summary>
        /// The getter names here and for vrSmoothPivotTarget put Pivot and Step/Smooth in a
        /// different order from the fields. Saved data is keyed by the field names
        /// m_VRPivotTargetStep and m_VRPivotTargetSmooth.
        /// </summary>
        [GameSettingsOverride]
        public BoolProperty vrStepPivotTarget { get { return m_VRPivotTargetStep; } }

        [GameSettingsOverride]
        public BoolProperty vrTargetUI { get { return m_VRTargetUI; } }

        [GameSettingsOverride]
        public BoolProperty vrSmoothTargetRotation { get { return m_VRSmoothTargetRotation; } }

        [GameSettingsOverride]
        public BoolProperty vrSmoothPivotTarget { get { return m_VRPivotTargetSmooth; } }

        /// <summary>
        /// Copies VR camera step properties.
        /// </summary>
        public void CopyVRCameraStep(GameSettingsProperties inOther)
        {
            // Copies the target mode and the step-follow parameters only. The two smooth flags,
            // lockFollowUI and vrGizmoToolSpace keep this instance's values.
            vrTargetMode.SetReadValue(inOther.vrTargetMode.Value);
            vrTargetRadius.SetReadValue(inOther.vrTargetRadius.Value);
            vrTargetHeight.SetReadValue(inOther.vrTargetHeight.Value);
            vrAutoStepTargetRotation.SetReadValue(inOther.vrAutoStepTargetRotation.Value);
            vrTargetAngle.SetReadValue(inOther.vrTargetAngle.Value);
            vrStepPivotTarget.SetReadValue(inOther.vrStepPivotTarget.Value);
            vrTargetUI.SetReadValue(inOther.vrTargetUI.Value);
        }

        /// <summary>
        /// Copies VR camera smooth properties.
        /// </summary>
        public void CopyVRCameraSmooth(GameSettingsProperties inOther)
        {
            // Copies only the two smooth flags. vrTargetMode itself is copied by CopyVRCameraStep,
            // CopyHUD and Copy, but not here.
            vrSmoothTargetRotation.SetReadValue(inOther.vrSmoothTargetRotation.Value);
            vrSmoothPivotTarget.SetReadValue(inOther.vrSmoothPivotTarget.Value);
        }

        #endregion // VR

        #region Desktop

        [Header("Desktop")]
        [SerializeField] private SpaceProperty m_DesktopGizmoToolSpace = new SpaceProperty(Space.World);
        [SerializeField] private DesktopCameraModeProperty m_DesktopCameraMode = new DesktopCameraModeProperty(DesktopCameraMode.FollowAndLasso);

        [GameSettingsOverride]
        public SpaceProperty desktopGizmoToolSpace { get { return m_DesktopGizmoToolSpace; } }

        [GameSettingsOverride]
        public DesktopCameraModeProperty desktopCameraMode { get { return m_DesktopCameraMode; } }

        #endregion // Desktop

        #region Video

        [Serializable] public sealed class FullScreenModeProperty : Property<FullScreenMode> { public FullScreenModeProperty() { } public FullScreenModeProperty(FullScreenMode inValue) : base(inValue) { } }
        [Serializable] public class ResolutionProperty : Property<SerializedResolution> { public ResolutionProperty() { } public ResolutionProperty(SerializedResolution inValue) : base(inValue) { } }
        [Serializable] public sealed class QualityProperty : Property<Quality> { public QualityProperty() { } public QualityProperty(Quality inValue) : base(inValue) { } }

        [SerializeField] private FullScreenModeProperty m_FullScreenMode = new FullScreenModeProperty(FullScreenMode.FullScreenWindow);
        /// <summary>
        /// This field is built with the parameterless constructor, so no resolution is chosen here.
        /// It starts at whatever the Property base gives a SerializedResolution.
        /// </summary>
        [SerializeField] private ResolutionProperty m_Resolution = new ResolutionProperty();
        [SerializeField] private IntProperty m_Antialiasing = new IntProperty(3);
        [SerializeField] private IntProperty m_VSyncCount = new IntProperty(0);
        [SerializeField] private IntProperty m_frameRateTarget = new IntProperty(-1);
        [SerializeField] private QualityProperty m_ShadowQuality = new QualityProperty(Quality.Medium);
        [SerializeField] private QualityProperty m_AmbientOcclusionQuality = new QualityProperty(Quality.Medium);

        [GameSettingsOverride]
        public FullScreenModeProperty fullScreenMode { get { return m_FullScreenMode; } }

        [GameSettingsOverride]
        public ResolutionProperty resolution { get { return m_Resolution; } }

        [GameSettingsOverride]
        public IntProperty antialiasing { get { return m_Antialiasing; } }

        [GameSettingsOverride]
        public IntProperty vSyncCount { get { return m_VSyncCount; } }

        [GameSettingsOverride]
        public IntProperty frameRateTarget { get { return m_frameRateTarget; } }

        [GameSettingsOverride]
        public QualityProperty shadowQuality { get { return m_ShadowQuality; } }

        [GameSettingsOverride]
        public QualityProperty ambientOcclusionQuality { get { return m_AmbientOcclusionQuality; } }

        /// <summary>
        /// Copies video properties.
        /// </summary>
        public void CopyVideo(GameSettingsProperties inOther)
        {
            // Covers every field in the Video section: display mode, antialiasing, both quality
            // levels, vsync, frame rate target and resolution.
            fullScreenMode.SetReadValue(inOther.fullScreenMode.Value);
            antialiasing.SetReadValue(inOther.antialiasing.Value);
            shadowQuality.SetReadValue(inOther.shadowQuality.Value);
            ambientOcclusionQuality.SetReadValue(inOther.ambientOcclusionQuality.Value);
            vSyncCount.SetReadValue(inOther.vSyncCount.Value);
            frameRateTarget.SetReadValue(inOther.frameRateTarget.Value);
            resolution.SetReadValue(inOther.resolution.Value);
        }

        #endregion // Video

        #region Gameplay

        [SerializeField] private StringProperty m_LanguageCode = new StringProperty(string.Empty);

        [GameSettingsOverride]
        public StringProperty languageCode { get { return m_LanguageCode; } }

        /// <summary>
        /// Copies gameplay properties.
        /// </summary>
        public void CopyGameplay(GameSettingsProperties inOther)
        {
            languageCode.SetReadValue(inOther.languageCode.Value);
        }

        #endregion // Gameplay

        /// <summary>
        /// Copies all properties.
        /// </summary>
        public void Copy(GameSettingsProperties inOther)
        {
            // Copies every [SerializeField] setting. It follows the section order except that
            // languageCode is moved up next to audio. Session-only flags and showExportButtons are
            // not touched.
            soundVolume.SetReadValue(inOther.soundVolume.Value);
            musicVolume.SetReadValue(inOther.musicVolume.Value);
            languageCode.SetReadValue(inOther.languageCode.Value);

            jointMask.SetReadValue(inOther.jointMask.Value);
            showAdvancedProperties.SetReadValue(inOther.showAdvancedProperties.Value);
            showJointsGuide.SetReadValue(inOther.showJointsGuide.Value);
            showBuildZoneBounds.SetReadValue(inOther.showBuildZoneBounds.Value);
            showRodXRays.SetReadValue(inOther.showRodXRays.Value);
            showTooltipGuides.SetReadValue(inOther.showTooltipGuides.Value);
            undoLimit.SetReadValue(inOther.undoLimit.Value);
            showGuideLines.SetReadValue(inOther.showGuideLines.Value);
            showCommandTips.SetReadValue(inOther.showCommandTips.Value);
            saveOnContinue.SetReadValue(inOther.saveOnContinue.Value);
            showWorkshop.SetReadValue(inOther.showWorkshop.Value);
            lockFollowUI.SetReadValue(inOther.lockFollowUI.Value);

            vrGizmoToolSpace.SetReadValue(inOther.vrGizmoToolSpace.Value);
            vrTargetMode.SetReadValue(inOther.vrTargetMode.Value);
            vrTargetRadius.SetReadValue(inOther.vrTargetRadius.Value);
            vrTargetHeight.SetReadValue(inOther.vrTargetHeight.Value);
            vrAutoStepTargetRotation.SetReadValue(inOther.vrAutoStepTargetRotation.Value);
            vrTargetAngle.SetReadValue(inOther.vrTargetAngle.Value);
            vrStepPivotTarget.SetReadValue(inOther.vrStepPivotTarget.Value);
            vrTargetUI.SetReadValue(inOther.vrTargetUI.Value);
            vrSmoothTargetRotation.SetReadValue(inOther.vrSmoothTargetRotation.Value);
            vrSmoothPivotTarget.SetReadValue(inOther.vrSmoothPivotTarget.Value);
            desktopGizmoToolSpace.SetReadValue(inOther.desktopGizmoToolSpace.Value);
            desktopCameraMode.SetReadValue(inOther.desktopCameraMode.Value);

            fullScreenMode.SetReadValue(inOther.fullScreenMode.Value);
            antialiasing.SetReadValue(inOther.antialiasing.Value);
            shadowQuality.SetReadValue(inOther.shadowQuality.Value);
            ambientOcclusionQuality.SetReadValue(inOther.ambientOcclusionQuality.Value);
            vSyncCount.SetReadValue(inOther.vSyncCount.Value);
            frameRateTarget.SetReadValue(inOther.frameRateTarget.Value);
            resolution.SetReadValue(inOther.resolution.Value);
        }
    }
}
