/*
 * Exposes a serialized array of prebuilt robot streaming-asset paths as a read-only list. The
 * wrapper is created on first access and views the same array rather than a copy, so later edits
 * to the array show through it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace Robo
{
    [CreateAssetMenu(menuName = "Robo/Streaming Assets Manifest", fileName = "StreamingAssetsManifest")]
    public sealed class StreamingAssetsManifest : ScriptableObject {
        
        [ReadOnly]
        [Tooltip("Please use product config to edit this array.")]
        [SerializeField] private StreamingAssetPath[] m_PrebuiltRobots;

        private ReadOnlyCollection<StreamingAssetPath> m_PrebuiltRobotsRO;
        public IReadOnlyList<StreamingAssetPath> prebuiltRobots
        {
            get { return m_PrebuiltRobotsRO ?? (m_PrebuiltRobotsRO = new ReadOnlyCollection<StreamingAssetPath>(m_PrebuiltRobots)); }
        }
    }
}
