/*
 * Serializable game settings: the initial message, and the deprecated version codes with their
 * hard and soft messages.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class GameConfigsDataModel
    {
        public string initial_message;
        public string version_code_deprecated;
        public string version_code_soft_deprecated;
        public string hard_deprecation_message;
        public string soft_deprecation_message;
    }
}
