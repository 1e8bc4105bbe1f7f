/*
 * Tooltip view that sizes itself to its text and reports which screen quadrant it sits in. SetText
 * hides it through CanvasGroup alpha and starts SetSize. SetSize fixes the text box and waits two
 * frames. It then sizes the tooltip to the rendered text plus _margins, sets _quadrant from the
 * position and shows the tooltip again.
 */
using System.Collections;
using Framework.Assets;
using Framework.Common;
using Framework.Display;
using Framework.Extensions;
using Framework.Mvvm;
using TMPro;
using UnityEngine;

namespace Framework.Tooltips
{
    public class Tooltip : ObservableBehaviour
    {
        public enum Quadrant
        {
            NotSet,
            TopRight,
            BottomRight,
            TopLeft,
            BottomLeft
        }
        
        [SerializeField] private Vector2    _margins;
        [SerializeField] private TMP_Text   _text;
        
        private Observable<Quadrant> _quadrant;
        
        
        protected Tooltip()
        {
            AddObservable(nameof(_quadrant), ref _quadrant, Quadrant.NotSet);
        }

        
        public void SetText(string s)
        {
            _text.text = s;
            gameObject.GetOrAddComponent<CanvasGroup>().alpha = 0;
            // Coroutines cannot start on an inactive object, and an inactive tooltip then keeps
            // alpha 0, so callers activate it before SetText, as TooltipService does.
            if (gameObject.activeInHierarchy)
                StartCoroutine(SetSize());
        }


        public void SetPosition(Vector2 pos)
        {
            transform.position = pos;
        }


        private IEnumerator SetSize()
        {
            _text.rectTransform.sizeDelta = new Vector2(240, 240);
            // The rendered size is read only after two frames at the 240 by 240 box.
            yield return null;
            yield return null;

            var size = new Vector2(_text.renderedWidth + _margins.x , _text.renderedHeight + _margins.y);
            ((RectTransform)transform).sizeDelta = size;
            // Positions are compared with zero and half the screen height: with a height of 1080
            // and a tooltip 100 high, y above 440 counts as top.
            if (transform.position.y > ScreenSizeHelper.Height * 0.5f - size.y)
            {
                if (transform.position.x > 0)
                    _quadrant.Value = Quadrant.TopRight;
                else
                    _quadrant.Value = Quadrant.TopLeft;
            }
            else
            {
                if (transform.position.x > 0)
                    _quadrant.Value = Quadrant.BottomRight;
                else
                    _quadrant.Value = Quadrant.BottomLeft;
            }

            gameObject.GetOrAddComponent<CanvasGroup>().alpha = 1;
        }
    }
}
