// Stand-in for CodeStage AntiCheat: the obscured types keep their plain value and ObscuredPrefs is PlayerPrefs.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// These types keep no fake copy of their value, so nothing here can tell
    /// ObscuredCheatingDetector about a value changed in memory, as the real obscured types can.
    /// </summary>
    [Serializable]
    public struct ObscuredInt
    {
        [SerializeField] int hiddenValue;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { hiddenValue = value }; }
        public static implicit operator int(ObscuredInt value) { return value.hiddenValue; }
        public static ObscuredInt operator ++(ObscuredInt value) { return value.hiddenValue + 1; }
        public static ObscuredInt operator --(ObscuredInt value) { return value.hiddenValue - 1; }

        public override string ToString() { return hiddenValue.ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        [SerializeField] float hiddenValue;

        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { hiddenValue = value }; }
        public static implicit operator float(ObscuredFloat value) { return value.hiddenValue; }

        public override string ToString() { return hiddenValue.ToString(); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        [SerializeField] bool hiddenValue;

        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { hiddenValue = value }; }
        public static implicit operator bool(ObscuredBool value) { return value.hiddenValue; }

        public override string ToString() { return hiddenValue.ToString(); }
    }

    [Serializable]
    public sealed class ObscuredString
    {
        [SerializeField] string hiddenValue;

        public static implicit operator ObscuredString(string value) { return value == null ? null : new ObscuredString { hiddenValue = value }; }
        public static implicit operator string(ObscuredString value) { return (object)value == null ? null : value.hiddenValue; }

        // Compares the strings held, so a null reference equals null and "" equals string.Empty.
        public static bool operator ==(ObscuredString a, ObscuredString b) { return (string)a == (string)b; }
        public static bool operator !=(ObscuredString a, ObscuredString b) { return (string)a != (string)b; }

        public override string ToString() { return hiddenValue; }
    }

    public static class ObscuredPrefs
    {
        public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
    }
}
