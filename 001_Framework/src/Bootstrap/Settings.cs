/*
 * Project settings asset that Bootstrap loads from Resources as "Settings"; RemoteCaller puts
 * ServerUrl before every endpoint.
 */
using System;
using UnityEngine;

namespace Framework
{
    public class Settings : ScriptableObject
    {
        public ScriptableObject CustomSettings;
        public VersionInfo Version = new();
        public string ServerUrl;

        [Serializable]
        public class VersionInfo
        {
            public int VersionCode;
        }
    }
}
