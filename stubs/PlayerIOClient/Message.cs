// Stand-in for the PlayerIO client library's Message: a type and a list of values.
using System;
using System.Collections.Generic;

namespace PlayerIOClient
{
    public class Message
    {
        readonly List<object> _values = new List<object>();

        public string Type { get; private set; }

        public int Count
        {
            get { return _values.Count; }
        }

        public static Message Create(string type, params object[] parameters)
        {
            var message = new Message { Type = type };
            message.Add(parameters);
            return message;
        }

        public void Add(params object[] parameters)
        {
            _values.AddRange(parameters);
        }

        public object this[uint index]
        {
            get { return _values[(int)index]; }
        }

        T Get<T>(uint index)
        {
            object value = _values[(int)index];
            if (!(value is T))
            {
                throw new InvalidCastException("message " + Type + " holds " + value?.GetType().Name + " at " + index + ", not " + typeof(T).Name);
            }
            return (T)value;
        }

        public int GetInt(uint index)
        {
            return Get<int>(index);
        }

        public long GetLong(uint index)
        {
            return Get<long>(index);
        }

        public uint GetUInt(uint index)
        {
            return Get<uint>(index);
        }

        public float GetFloat(uint index)
        {
            return Get<float>(index);
        }

        public bool GetBoolean(uint index)
        {
            return Get<bool>(index);
        }

        public string GetString(uint index)
        {
            return Get<string>(index);
        }

        public byte[] GetByteArray(uint index)
        {
            return Get<byte[]>(index);
        }
    }
}
