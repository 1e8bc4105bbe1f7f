/*
 * Asset listing pairs of language and localization string, each entry serializable so it can be
 * edited in the inspector.
 */
using System;
using UnityEngine;

namespace Framework.Text
{
	[CreateAssetMenu(fileName = "Localization", menuName = "Game/Simple/Localization")]
	public class LocalizationSO : ScriptableObject
    {
	    [Serializable]
	    public class LocalizedString
	    {
		    public string Language;
		    public string Localization;
	    }
	    
	    public LocalizedString[] Languages;
    }
}
