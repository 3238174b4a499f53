/*
 * Asset created from the Robo/RobotPhysicsSettings menu that holds solver iteration settings, with
 * defaults from the field initializer.
 */
using System;
using UnityEngine;


[CreateAssetMenu(menuName="Robo/RobotPhysicsSettings")]
public class RobotPhysicsSettingsObject : ScriptableObject {
    [SerializeField]
    private SolverIterationSettings m_SolverSettings = new SolverIterationSettings() {
        maxIterations = 24,
        lossMultiplier = 3,
        minProblematicMassRatio = 0.5f,
        maxProblematicMassRatio = 8,
        thresholdRatio = 2,
        largeNeighborLimit = 3
    };

    /// <summary>
    /// SolverIterationSettings is a struct, so this returns a copy, and edits to the result leave
    /// the asset unchanged.
    /// </summary>
    public SolverIterationSettings solverSettings => m_SolverSettings;

    [Serializable]
    public struct SolverIterationSettings {
        public int maxIterations;
        public float lossMultiplier;
        public float minProblematicMassRatio;
        public float maxProblematicMassRatio;
        public float thresholdRatio;
        public int largeNeighborLimit;
    }
}
