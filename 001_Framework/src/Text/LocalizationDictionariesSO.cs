/*
 * Asset data holding localization dictionary text assets plus one LocalizableString field,
 * SearchString, created from the asset menu.
 */
using Framework.Common.Text;
using UnityEngine;

namespace Framework.Text
{
    [CreateAssetMenu(fileName = "LocalizationDictionaries", menuName = "Game/Settings/LocalizationDictionaries")]
    public class LocalizationDictionariesSO : ScriptableObject
    {
        public TextAsset[] Dictionaries;
        public LocalizableString SearchString;
    }
}
