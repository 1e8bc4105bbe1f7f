/*
 * Plays a "pop in" animation on a TextMeshPro text, character by character, whenever the states
 * binder receives properties while the component is active and enabled. PlayAnimation hides the
 * text through a CanvasGroup and starts the Playing coroutine. The coroutine waits for the mesh,
 * and then InitScalers records the four original vertices of each visible character. On each
 * following frame the coroutine advances each character's own clock and scales its quad about its
 * center. Characters start one after another, _interval apart, after _delay. StopAnimation writes
 * the original vertices back, stops the coroutines and shows the text again. It runs on disable
 * and before each replay.
 */
using System.Collections;
using Framework.Attributes;
using Framework.Extensions;
using Framework.Mvvm;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    public class TMPTextScalerStatesBinder : StatesBinder<StatesBinderBase.PropertiesBase>
    {
        /// <summary>
        /// Seconds each character takes to grow from nothing to full size.
        /// </summary>
        [SerializeField]
        private float _animationDurationPerChar = 0.3f;
        /// <summary>
        /// Seconds between the start of one character and the start of the next.
        /// </summary>
        [SerializeField]
        private float _interval = 0.06f;
        /// <summary>
        /// Overshoot of the built-in back ease. With 3.5, the halfway point scales to 1.3125.
        /// </summary>
        [SerializeField]
        [ConditionalField(nameof(_useCustomCurve), true, true)]
        private float _strength = 3.5f;
        TMP_Text _textComponent;

        /// <summary>
        /// One entry per visible character. The vertices field is the mesh array of TMP itself, so
        /// writing into it edits the mesh. While the character waits for its turn, timeElapsed is
        /// negative.
        /// </summary>
        private class Scaler
        {
            public Vector3 originV0;
            public Vector3 originV1;
            public Vector3 originV2;
            public Vector3 originV3;
            public Vector3[] vertices;
            public int vertexIndex;
            public char character;
            public float timeElapsed;
        }

        private System.Collections.Generic.List<Scaler> _scalers;

        /// <summary>
        /// Extra seconds added before the first character starts.
        /// </summary>
        [SerializeField]
        private float _delay = default;
        [SerializeField]
        private bool _useCustomCurve = default;
        [ConditionalField(nameof(_useCustomCurve), false)]
        [SerializeField]
        private AnimationCurve _customCurve = default;

        /// <summary>
        /// Keeps the while loop in Playing running. It is cleared by StopAnimation or when every
        /// character has finished.
        /// </summary>
        private bool _play;
        private bool _hasInitialized;
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// The text at the time the scalers were built. If the text changes, Playing rebuilds the
        /// scalers.
        /// </summary>
        private string _initializedString;

        private void Awake()
        {
            _textComponent = GetComponent<TMP_Text>();
            _canvasGroup = gameObject.GetOrAddComponent<CanvasGroup>();
        }

        private void OnDisable()
        {
            StopAnimation();
        }

        protected override void OnProperties(StatesBinderBase.PropertiesBase properties)
        {
            // Coroutines cannot be started on an inactive object, so a replay happens only while
            // the component is active and enabled.
            if (isActiveAndEnabled)
            {
                StopAnimation();
                PlayAnimation();
            }
        }

        public void PlayAnimation()
        {
            if (string.IsNullOrEmpty(_textComponent.text))
            {
                return;
            }
            // The text stays hidden until InitScalers has collapsed every character, and then
            // InitScalers sets alpha back to 1.
            _canvasGroup.alpha = 0;
            _play = true;
            StartCoroutine(Playing());
        }

        public void StopAnimation()
        {
            if (_scalers != null)
            {
                for (int i = 0, j = _scalers.Count; i < j; i++)
                {
                    Scaler s = _scalers[i];
                    s.vertices[s.vertexIndex] = s.originV0;
                    s.vertices[s.vertexIndex + 1] = s.originV1;
                    s.vertices[s.vertexIndex + 2] = s.originV2;
                    s.vertices[s.vertexIndex + 3] = s.originV3;
                }

                _textComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Vertices);
                // Clearing the list makes the next InitScalers build it again from the current
                // mesh.
                _scalers = null;
                _hasInitialized = false;
            }
            StopAllCoroutines();
            _canvasGroup.alpha = 1;
            _play = false;
        }

        private void InitScalers()
        {
            if (_scalers == null)
            {
                //Hack
                _textComponent.text = _textComponent.text + _textComponent.text;
                _textComponent.ForceMeshUpdate();
                _textComponent.text = _textComponent.text.Substring(0, _textComponent.text.Length/2);
                _textComponent.ForceMeshUpdate();
                _initializedString = _textComponent.text;
                
                TMP_TextInfo textInfo = _textComponent.textInfo;
                _scalers = new System.Collections.Generic.List<Scaler>();

                for (int i = 0; i < textInfo.characterCount; i++)
                {
                    if (textInfo.characterInfo[i].isVisible)
                    {
                        int meshIndex = textInfo.characterInfo[i].materialReferenceIndex;
                        Vector3[] tmpVertices = textInfo.meshInfo[meshIndex].vertices;

                        if (tmpVertices != null)
                        {
                            Scaler s = new Scaler();
                            s.vertices = tmpVertices;
                            s.vertexIndex = textInfo.characterInfo[i].vertexIndex;
                            s.character = textInfo.characterInfo[i].character;
                            // The index i counts every character, including invisible ones, so
                            // spaces still add to the stagger. With _interval 0.06 and no delay,
                            // character 3 starts at -0.18 and begins growing after 0.18 s.
                            s.timeElapsed = -(i * _interval) - _delay;
                            _scalers.Add(s);
                            
                            // Set origin vertices
                            s.originV0 = s.vertices[s.vertexIndex];
                            s.originV1 = s.vertices[s.vertexIndex + 1];
                            s.originV2 = s.vertices[s.vertexIndex + 2];
                            s.originV3 = s.vertices[s.vertexIndex + 3];

                            // At time 0 the back ease gives 0, so every corner sits at the center
                            // and the character cannot be seen.
                            PlaceVertices(s, 0);
                        }
                    }
                }

                _textComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Vertices);
                _canvasGroup.alpha = 1;
            }

            _hasInitialized = true;
        }

        float BackEaseOut(float t)
        {
            // Normalizes t to -1..0 over the duration. With t = 0 the result is 0, and with t =
            // duration it is exactly 1. In between it rises above 1 before settling.
            t = t / _animationDurationPerChar - 1;
            return (t * t * ((_strength + 1) * t + _strength) + 1f);
        }

        void PlaceVertices(Scaler s, float t)
        {
            float factorScaling;

            if (_useCustomCurve)
            {
                // The custom curve is read with time normalized to 0..1 of the duration.
                factorScaling = _customCurve.Evaluate(t / _animationDurationPerChar);
            }
            else
            {
                factorScaling = BackEaseOut(t);
            }

            // Each corner is blended toward the quad's center. A factor of 0 puts it on the
            // center, 1 on the original position, and more than 1 enlarges the quad.
            Vector3 centralVertice = (s.originV0 + s.originV2) / 2;
            s.vertices[s.vertexIndex] = s.originV0 * factorScaling + centralVertice * (1 - factorScaling);
            s.vertices[s.vertexIndex + 1] = s.originV1 * factorScaling + centralVertice * (1 - factorScaling);
            s.vertices[s.vertexIndex + 2] = s.originV2 * factorScaling + centralVertice * (1 - factorScaling);
            s.vertices[s.vertexIndex + 3] = s.originV3 * factorScaling + centralVertice * (1 - factorScaling);
        }

        IEnumerator Playing()
        {
            // Waits to the end of this frame and then one more frame before reading the mesh.
            yield return new WaitForEndOfFrame();
            yield return null;
            
            if (!_hasInitialized)
            {
                TMP_TextInfo textInfo = _textComponent.textInfo;
                // Waits until the vertex array for the first character's material exists.
                while (textInfo.meshInfo[textInfo.characterInfo[0].materialReferenceIndex].vertices == null)
                {
                    yield return null;
                }

                InitScalers();
            }

            int scalersCompleted = 0;
            while (_play)
            {
                // If the text changed during playback, every clock restarts on the new text.
                if (_initializedString != _textComponent.text)
                {
                    _scalers = null;
                    InitScalers();
                    scalersCompleted = 0;
                }
                else if (_hasInitialized && _scalers != null && Time.smoothDeltaTime < 0.5f)
                {
                    for (int i = 0, j = _scalers.Count; i < j; i++)
                    {
                        // Completion clears _scalers inside this loop while j keeps the old count,
                        // so the iterations that remain are skipped here.
                        if (_scalers == null)
                        {
                            continue;
                        }

                        Scaler s = _scalers[i];

                        // Characters that already reached the duration are left alone.
                        if (s.timeElapsed < _animationDurationPerChar)
                        {
                            s.timeElapsed += Time.smoothDeltaTime;
                            float factorScaling = 0;
                            // While the time is still negative the factor stays 0, so a waiting
                            // character stays collapsed.
                            if (s.timeElapsed > 0)
                            {
                                if (s.timeElapsed >= _animationDurationPerChar)
                                {
                                    // Clamp scaler value to duration, end of animation for the specified character
                                    s.timeElapsed = _animationDurationPerChar;
                                    // Counted once per character, when its time first reaches the
                                    // duration. When every character has finished, playback stops.
                                    scalersCompleted += 1;
                                }

                                // The time is passed in seconds, and PlaceVertices normalizes it
                                // by the duration.
                                factorScaling = s.timeElapsed;
                            }

                            // Calculate scaling
                            PlaceVertices(s, factorScaling);

                            // Stop animation if needed
                            if (scalersCompleted >= _scalers.Count)
                            {
                                // Ends the loop after this frame's vertex update.
                                _scalers = null;
                                _play = false;
                                _hasInitialized = false;
                            }
                        }
                    }

                    // Pushes all changed vertices once per frame.
                    _textComponent.UpdateVertexData(TMP_VertexDataUpdateFlags.Vertices);
                    yield return null;
                }
                else
                {
                    yield return null;
                }
            }
        }
    }
}
