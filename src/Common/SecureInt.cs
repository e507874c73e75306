using System;

namespace Zalvevex.Common
{
    /// <summary>
    /// An int kept in memory XOR-ed with a random key, so a memory scanner does not find the plain
    /// number. Reads as an int; holders are shared by reference.
    /// </summary>
    public class SecureInt
    {
        static readonly Random _random = new Random();

        int _key;
        int _hidden;

        public SecureInt() : this(0)
        {
        }

        public SecureInt(int value)
        {
            Value = value;
        }

        public int Value
        {
            get { return _hidden ^ _key; }
            set
            {
                // A fresh key on every write, so the stored bits change even for the same number.
                lock (_random)
                    _key = _random.Next(int.MinValue, int.MaxValue);
                _hidden = value ^ _key;
            }
        }

        public override string ToString()
        {
            return Value.ToString();
        }

        public static implicit operator int(SecureInt secureInt)
        {
            return secureInt.Value;
        }

        // Two holders are equal only when they are the same one; amounts compare as ints.
        public static bool operator ==(SecureInt a, SecureInt b)
        {
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(SecureInt a, SecureInt b)
        {
            return !ReferenceEquals(a, b);
        }
    }
}
