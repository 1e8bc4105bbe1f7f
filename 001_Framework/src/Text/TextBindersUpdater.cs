/*
 * Subscribes to the localization model's OnChange at Start. On each change it finds every active
 * TextBinder and calls DisplayText so the texts are localized again. It unsubscribes on destroy.
 */
using Framework.Common;
using TMPro;
using UnityEngine;

namespace Framework.Text
{
    public class TextBindersUpdater : MonoBehaviour
    {
        private void Start()
        {
            Locator.Get<ILocalizationService>().Model.OnChange += OnLocalization;
        }

        // When Language changes, needs to update the text
        private void OnLocalization()
        {
            TextBinder[] binders =
                (TextBinder[])FindObjectsOfType(typeof(TextBinder));
            foreach (TextBinder binder in binders)
            {
                binder.DisplayText();
            }
        }

        private void OnDestroy()
        {
            Locator.Get<ILocalizationService>().Model.OnChange -= OnLocalization;
        }
    }
}
