using System;
using System.Collections.Generic;

namespace Brimeto.Brasatec.DriverCommon
{
    /// <summary>
    /// A one-to-one table between two value sets. Each table class has one static Map, filled once
    /// by its Fill override; a value that is not in the table throws.
    /// </summary>
    public abstract class MappingTable<TSelf, TKey, TValue> where TSelf : MappingTable<TSelf, TKey, TValue>, new()
    {
        private readonly Dictionary<TKey, TValue> _keyToValue = new Dictionary<TKey, TValue>();
        private readonly Dictionary<TValue, TKey> _valueToKey = new Dictionary<TValue, TKey>();

        public static TSelf Map { get; } = Create();

        private static TSelf Create()
        {
            var table = new TSelf();
            table.Fill();
            return table;
        }

        protected abstract void Fill();

        protected void Add(TKey key, TValue value)
        {
            _keyToValue.Add(key, value);
            _valueToKey.Add(value, key);
        }

        public TValue MapKeyToValue(TKey key)
        {
            TValue value;
            if (!_keyToValue.TryGetValue(key, out value))
            {
                throw new ArgumentOutOfRangeException("key", key, "No mapping for this value");
            }
            return value;
        }

        public TKey MapValueToKey(TValue value)
        {
            TKey key;
            if (!_valueToKey.TryGetValue(value, out key))
            {
                throw new ArgumentOutOfRangeException("value", value, "No mapping for this value");
            }
            return key;
        }
    }
}
