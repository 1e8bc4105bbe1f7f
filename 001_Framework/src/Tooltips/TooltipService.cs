/*
 * Manages a single tooltip instance that is loaded once from an asset source and then reused. The
 * latest message, position and a closed flag are kept in fields, so a load that finishes later
 * still shows the right text and place, or stays hidden. OpenTooltip reparents and refreshes an
 * existing instance, and CloseTooltip only deactivates it.
 */
using Framework.Assets;
using Framework.Common;
using Framework.Extensions;
using UnityEngine;

namespace Framework.Tooltips
{
    public class TooltipService: ITooltipService
    {
        private IAssetService   _assetService;
        private Tooltip         _tooltip;
        private string          _message;
        private Vector2         _position;
        private bool            _closed;

        private AssetSource _tooltipAssetSource = new("Tooltip.prefab", "shared/misc");
        
        
        public TooltipService()
        {
            _assetService = Locator.Get<IAssetService>();
        }


        public bool IsOpened()
        {
            return _tooltip != null && _tooltip.gameObject.activeSelf;
        }


        public void CloseTooltip()
        {
            _closed = true;
            if (_tooltip != null && _tooltip.gameObject.activeSelf)
                _tooltip.gameObject.SetActive(false);
        }

        
        public void OpenTooltip(string message, Vector2 position, Transform parent)
        {
            _message = message;
            _position = position;
            _closed = false;
            // Until the first load completes, every call starts another load; OnToolTipLoaded
            // destroys the older instance when a newer one arrives.
            if (_tooltip == null)
            {
                Debug.Log("Generating first tooltip");
                _assetService.CreateAssetAsync<Tooltip>(_tooltipAssetSource, OnToolTipLoaded, parent);
            }
            else
            {
                _tooltip.transform.SetParent(parent, false);
                SetCurrentTooltip();
            } 
        }


        private void OnToolTipLoaded(Tooltip toolTip)
        {
            if (toolTip != null)
            {
                if (_tooltip != null)
                    _tooltip.SafeDestroy();
                _tooltip = toolTip;
                // Closed while it loaded: it stays hidden until the next OpenTooltip.
                if (_closed)
                    CloseTooltip();
                else
                    SetCurrentTooltip();
            }
        }


        public void SetPosition(Vector2 position)
        {
            // The position is stored even when there is no tooltip yet, so the pending load uses
            // it.
            _position = position;
            if (_tooltip != null)
                _tooltip.SetPosition(_position);
        }


        private void SetCurrentTooltip()
        {
            // Activating first lets Tooltip.SetText start its sizing coroutine.
            _tooltip.gameObject.SetActive(true);
            _tooltip.SetText(_message);
            _tooltip.SetPosition(_position);
        }
    }
}
