/*
 * Maps a desired language to one that is available by following substitution groups stored in a
 * Unity asset. It also converts Unity's system language to the project's Language values.
 */
using System;
using Acme.Localization.Enums;
using UnityEngine;

namespace Acme.Localization
{
    [Serializable]
    public class LanguageGroup
    {
        /// <summary>
        /// Any language listed here is replaced by Substitution.
        /// </summary>
        public Language[] Desire;
        public Language Substitution;
    }

    [CreateAssetMenu(menuName = "Acme/Localization/Groups", fileName = "Languages")]
    public class LanguageGroups : ScriptableObject
    {
        [SerializeField] private LanguageGroup[] _groups = new LanguageGroup[0];

        public Language FindSubstitution(Language[] availableLanguages, Language desire)
        {
            if (Array.IndexOf(availableLanguages, desire) != -1) return desire;
            // Follows up to ten substitution steps from the desired language and returns the first
            // one that is available. E.g. with available {English, Russian} and a group mapping X
            // to Russian, X becomes Russian on the first step. After ten misses, English is
            // returned even if it is not in the list.
            for (var i = 10; i > 0; i--)
            {
                desire = FindSubstitution(desire);
                if (Array.IndexOf(availableLanguages, desire) != -1) return desire;
            }

            return Language.English;
        }

        public Language FindSubstitution(Language desire)
        {
            // The first group that lists the language wins; a language in no group falls back to
            // English.
            for (int i = 0, count = _groups.Length; i < count; i++)
            {
                if (Array.IndexOf(_groups[i].Desire, desire ) != -1)
                    return _groups[i].Substitution;
            }

            return Language.English;
        }

        public static Language Convert(SystemLanguage osLanguage)
        {
            // Only English and Russian map to themselves; every other system language, including
            // Unknown, becomes English.
            switch (osLanguage)
            {
                case SystemLanguage.English:
                    return Language.English;
                case SystemLanguage.Russian:
                    return Language.Russian;
                case SystemLanguage.Unknown:
                    return Language.English;
                    
                default:
                    return Language.English;
            }
        }

    }
}
