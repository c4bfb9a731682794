// A stand-in for Anti-Cheat Toolkit's obscured types: each keeps its value XOR-ed with a random key.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Unlike the real type, it keeps no decoy copy and reports no memory edits to a cheating
    /// detector.
    /// </summary>
    public struct ObscuredInt
    {
        int key;
        int hiddenValue;

        public static implicit operator ObscuredInt(int value)
        {
            int key = Random.Shared.Next();
            return new ObscuredInt { key = key, hiddenValue = value ^ key };
        }

        public static implicit operator int(ObscuredInt value) => value.hiddenValue ^ value.key;
        public static ObscuredInt operator ++(ObscuredInt value) => (int)value + 1;
    }

    public struct ObscuredBool
    {
        byte key;
        byte hiddenValue;

        public static implicit operator ObscuredBool(bool value)
        {
            byte key = (byte)Random.Shared.Next(1, 256);
            return new ObscuredBool { key = key, hiddenValue = (byte)((value ? 1 : 0) ^ key) };
        }

        public static implicit operator bool(ObscuredBool value) => (value.hiddenValue ^ value.key) == 1;
    }
}
