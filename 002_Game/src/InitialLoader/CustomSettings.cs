/*
 * ScriptableObject asset with inspector toggles for using mock remote-caller and
 * multiplayer-server implementations. Because RELEASE is a constant true, both properties return
 * false whatever the serialized fields hold.
 */
using UnityEngine;

namespace Game.InitialLoader
{
    [CreateAssetMenu(fileName = "CustomGameSettings", menuName = "Game/Settings/CustomGameSettings")]
    public class CustomSettings : ScriptableObject
    {
        private const bool RELEASE = true;

#pragma warning disable 0414
        [SerializeField] protected bool _useRemoteCallerMock;
        [SerializeField] protected bool _useMultiplayerServerMock;
#pragma warning restore 0414

        public bool UseRemoteCallerMock
        {
            get
            {
                if (RELEASE)
                {
                    return false;
                } else
                {
                    return _useRemoteCallerMock;
                }
            }
        }

        public bool UseMultiplayerServerMock
        {
            get
            {
                if (RELEASE)
                {
                    return false; 
                }
                else
                { 
                    return _useMultiplayerServerMock;
                }
            }
        }
    }
}
