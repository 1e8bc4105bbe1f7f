/*
 * Serializable startup message whose active and block flags are ints.
 */
using System;

namespace Game.Data
{
    [Serializable]
    public class InitialMessageDataModel
    {
        public int active;
        public string title;
        public string message;
        public int block;
    }
}
