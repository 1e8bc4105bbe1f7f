/*
 * Opened popups in the order they were added, each pairing its created GameObject with the model
 * given for it.
 */
using System.Collections.Generic;
using Framework.Common.Mvvm;
using UnityEngine;

namespace Framework.Popups
{
    public class PopupsStackModel : ObservableModel
    {
        public List<Popup> Popups = new();

        public class Popup
        {
            public GameObject GameObject;
            public object Model;
        }
    }
}
