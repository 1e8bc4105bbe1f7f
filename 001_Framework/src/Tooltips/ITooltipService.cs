/*
 * Contract for one tooltip: open it with text at a position under a parent, move it, check it,
 * close it.
 */
using UnityEngine;

namespace Framework.Tooltips
{
    public interface ITooltipService
    {
        bool IsOpened();
        void CloseTooltip();
        void OpenTooltip(string message, Vector2 position, Transform parent);
        void SetPosition(Vector2 position);
    }
}
