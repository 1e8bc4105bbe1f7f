/*
 * Bends a TextMeshPro text along an AnimationCurve by moving and rotating the quad of each visible
 * character in the mesh. OnEnable calls CurveText directly. Update calls it only when the TMP
 * properties changed, the scale changed, a curve key changed or the text hash changed since the
 * last pass. CurveText rebuilds the mesh and maps each character's horizontal center to 0..1
 * across the rect. It lifts the character by the curve value times _curveScale and turns it to
 * match the curve's slope. It then writes the edited vertices back to the mesh. ExecuteAlways
 * makes this run in edit mode as well.
 */
using System.Linq;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    [DisallowMultipleComponent]
    [ExecuteAlways]
    public class TMPTextCurve : MonoBehaviour
    {
        private TMP_Text _tmp;

        /// <summary>
        /// The default curve starts and ends at 0, so the text stays flat until the curve is
        /// edited.
        /// </summary>
        [SerializeField]
        private AnimationCurve _vertexCurve = AnimationCurve.EaseInOut(0, 0, 1, 0);
        [SerializeField]
        private float _curveScale = 10;
        /// <summary>
        /// Snapshots of the curve and scale used in the last pass, compared in Update to detect
        /// edits.
        /// </summary>
        private AnimationCurve _oldCurve;
        private float _oldCurveScale;
        private int _textHash;

        private void Awake()
        {
            // Set Curve's Cycle to Constant, no wrapping
            _vertexCurve.preWrapMode = WrapMode.Clamp;
            _vertexCurve.postWrapMode = WrapMode.Clamp;
            _oldCurveScale = _curveScale;
            // A separate curve holding copied keys is kept so that later edits to _vertexCurve
            // show up as differing keys in Update.
            _oldCurve = CopyAnimationCurve(_vertexCurve);
            _tmp = gameObject.GetComponent<TMP_Text>();
            // Marks the properties as changed so the first Update that finds text runs CurveText.
            _tmp.havePropertiesChanged = true;
        }

        private void OnEnable()
        {
            CurveText();
        }

        // Copy the keys of a curve into a new one
        private AnimationCurve CopyAnimationCurve(AnimationCurve curve)
        {
            return new AnimationCurve { keys = curve.keys };
        }

        private void Update()
        {
            // A curve needs at least two keys to give a slope.
            if (!_tmp || string.IsNullOrEmpty(_tmp.text) || _vertexCurve == null || _vertexCurve.length < 2)
                return;
            // Skips the work unless TMP properties, the scale, a key or the text hash changed.
            if (!_tmp.havePropertiesChanged && _oldCurveScale == _curveScale)
                if (_oldCurve.keys.SequenceEqual(_vertexCurve.keys) && _textHash == _tmp.text.GetHashCode())
                    return;
            _textHash = _tmp.text.GetHashCode();
            CurveText();
        }

        private void CurveText()
        {
            if (!_tmp)
            {
                return;
            }

            _oldCurveScale = _curveScale;
            _oldCurve = CopyAnimationCurve(_vertexCurve);

            // ForceMeshUpdate regenerates the vertices from the text, so the offsets from earlier
            // passes do not pile up.
            _tmp.ForceMeshUpdate();
            TMP_TextInfo textInfo = _tmp.textInfo;
            int characterCount = textInfo.characterCount;

            if (characterCount == 0)
            {
                return;
            }

            // The rect of the RectTransform is used as the span, not the bounds of the text
            // itself.
            float boundsMinX = _tmp.rectTransform.rect.min.x;
            float boundsMaxX = _tmp.rectTransform.rect.max.x;

            for (int i = 0; i < characterCount; i++)
            {
                if (!textInfo.characterInfo[i].isVisible)
                    continue;

                int vertexIndex = textInfo.characterInfo[i].vertexIndex;
                int materialIndex = textInfo.characterInfo[i].materialReferenceIndex;
                Vector3[] vertices = textInfo.meshInfo[materialIndex].vertices;

                // The pivot is the midpoint of opposite corners 0 and 2 at the character's
                // baseline. The quad is moved so this point sits at the origin, which makes the
                // rotation turn the character about its own base.
                Vector3 charMidBaseline = new Vector2((vertices[vertexIndex + 0].x + vertices[vertexIndex + 2].x) / 2
                    , textInfo.characterInfo[i].baseLine);
                vertices[vertexIndex + 0] += -charMidBaseline;
                vertices[vertexIndex + 1] += -charMidBaseline;
                vertices[vertexIndex + 2] += -charMidBaseline;
                vertices[vertexIndex + 3] += -charMidBaseline;

                // For a rect from -100 to 100, a character centered at x = 50 maps to 150 / 200 =
                // 0.75.
                float zeroToOne = (charMidBaseline.x - boundsMinX) / (boundsMaxX - boundsMinX);
                float zeroToOnePlus = zeroToOne + 0.0001f;
                float curveY = _vertexCurve.Evaluate(zeroToOne) * _curveScale;
                float curveYPlus = _vertexCurve.Evaluate(zeroToOnePlus) * _curveScale;

                Vector3 horizontal = new Vector3(1, 0, 0);
                // The slope is a finite difference to a point 0.0001 further along the curve.
                Vector3 tangent = new Vector3(zeroToOnePlus * (boundsMaxX - boundsMinX) + boundsMinX, curveYPlus) -
                                  new Vector3(charMidBaseline.x, curveY);

                // Acos gives 0..180 degrees. The sign of the cross product's z picks the
                // direction: a downward slope gives 360 minus the angle. A flat slope gives 360,
                // which is the same as no turn.
                float dot = Mathf.Acos(Vector3.Dot(horizontal, tangent.normalized)) * Mathf.Rad2Deg;
                float cross = Vector3.Cross(horizontal, tangent).z;
                float angle = cross > 0 ? dot : 360 - dot;

                // The character is turned first and then lifted by curveY.
                Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, curveY), Quaternion.Euler(0, 0, angle), Vector3.one);

                vertices[vertexIndex + 0] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 0]);
                vertices[vertexIndex + 1] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 1]);
                vertices[vertexIndex + 2] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 2]);
                vertices[vertexIndex + 3] = matrix.MultiplyPoint3x4(vertices[vertexIndex + 3]);
                vertices[vertexIndex + 0] += charMidBaseline;
                vertices[vertexIndex + 1] += charMidBaseline;
                vertices[vertexIndex + 2] += charMidBaseline;
                vertices[vertexIndex + 3] += charMidBaseline;
            }

            // Pushes the edited vertex arrays into the mesh without regenerating them.
            _tmp.UpdateVertexData();
        }
    }
}
