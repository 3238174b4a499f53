/*
 * Asset that maps mass variant tags to mass and cost multipliers, reached through a lazily loaded
 * shared instance. The static lookups scan the list and use the first entry whose tag matches.
 * They return 1 when no entry matches or the asset cannot be loaded.
 */
using System.Collections.Generic;
using System.Linq;
using BeauData;
using UnityEngine;

namespace Robo
{
    
    [CreateAssetMenu(menuName = "Robo/Config/MassVariantConfig", fileName = "MassVariantConfig")]
    public class MassVariantConfig : ScriptableObject
    {
        /// <summary>
        /// These defaults apply to newly created assets, and a loaded asset uses its saved list;
        /// under the defaults, Heavy gives 2 times the mass and 1.5 times the cost.
        /// </summary>
        [SerializeField]
        private List<MassVariantInfo> massVariantInfo = new List<MassVariantInfo>()
        {
            new MassVariantInfo(MassVariantTag.Light, .20f, 0.5f), 
            new MassVariantInfo(MassVariantTag.Medium, 1f, 1f), 
            new MassVariantInfo(MassVariantTag.Heavy, 2f, 1.5f)
        };

        private static MassVariantConfig instance;

        public static MassVariantConfig Instance
        {
            get
            {
                // If the resource load fails, the field stays null and the load is retried on the
                // next access.
                if (instance == null)
                {
                    instance = Resources.Load<MassVariantConfig>("Config/DefaultMassVariantConfig");
                    return instance;
                }
                return instance;
            }
        }

        [System.Serializable]
        public struct MassVariantInfo
        {
            public MassVariantTag massVariantTag;
            public float massMultiplier;
            public float costMultiplier;

            public MassVariantInfo(MassVariantTag massTag, float massMultiplier, float costMultiplier)
            {
                this.massVariantTag = massTag;
                this.massMultiplier = massMultiplier;
                this.costMultiplier = costMultiplier;
            }
        }

        /// <summary>
        /// Counts entries not tagged Unspecified, so a duplicate tag is counted twice; the defaults
        /// give 3.
        /// </summary>
        public static int NUM_MASS_TAGS => Instance.massVariantInfo.Where(x => { return x.massVariantTag != MassVariantTag.Unspecified; })
            .Count();

        /// <summary>
        /// Example with the defaults: Light returns 0.2, and a tag absent from the list returns 1.
        /// </summary>
        public static float GetMassMultiplier(MassVariantTag inVariant)
        {
            if (Instance == null)
            {
                Debug.LogError("MassVariantConfig Instance was null, this shouldn't be possible? Needs debugging with multiparts.");
                return 1f;
            }
            for (int i = 0; i < Instance.massVariantInfo.Count; i++)
            {
                if (Instance.massVariantInfo[i].massVariantTag == inVariant)
                {
                    return Instance.massVariantInfo[i].massMultiplier;
                }
            }

            return 1f;
        }

        /// <summary>
        /// Same lookup as GetMassMultiplier but returns the cost factor; Light gives 0.5 under the
        /// defaults.
        /// </summary>
        public static float GetCostMultiplier(MassVariantTag inVariant)
        {
            if (Instance == null)
            {
                Debug.LogError("MassVariantConfig Instance was null, this shouldn't be possible? Needs debugging with multiparts.");
                return 1f;
            }

            for (int i = 0; i < Instance.massVariantInfo.Count; i++)
            {
                if (Instance.massVariantInfo[i].massVariantTag == inVariant)
                {
                    return Instance.massVariantInfo[i].costMultiplier;
                }
            }


            return 1f;
        }

    }
}
