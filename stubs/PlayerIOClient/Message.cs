// Stand-in for Player.IO's Message (PlayerIOClient SDK).
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class Message
    {
        private readonly List<object> _values = new List<object>();

        public string Type { get; }

        public Message(string type, params object[] values)
        {
            Type = type;
            Add(values);
        }

        public void Add(params object[] values)
        {
            _values.AddRange(values);
        }

        public int GetInt(int index) => (int)_values[index];
        public bool GetBoolean(int index) => (bool)_values[index];
        public string GetString(int index) => (string)_values[index];
        public byte[] GetByteArray(int index) => (byte[])_values[index];
    }
}
