/*
 * Requires a TMP_InputField on the same GameObject and declares no members.
 */
using Framework.Common;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    [RequireComponent(typeof(TMP_InputField))]
    public class WebGLCopyPasteText : MonoBehaviour
    {
    
    }
}
