/*
 * Maps ColorEnum values to Unity colors, declares two empty property attributes, and wraps 16- and
 * 64-bit integers so Unity can serialize them as byte arrays with a recorded byte order. Implicit
 * conversions run both ways. Writing stores the machine's bytes and endianness flag. Reading
 * reverses the bytes when the current machine's byte order differs from the stored flag, and any
 * failure yields zero.
 */
using System;
using System.Linq;
using UnityEngine;

namespace HeavyDutyInspector {
    public static class ColorEx {
        public static Color GetColorByEnum(ColorEnum ce) {
            switch (ce) {
                case ColorEnum.Red:     return Color.red;
                case ColorEnum.Green:   return Color.green;
                case ColorEnum.Blue:    return Color.blue;
                case ColorEnum.Cyan:    return Color.cyan;
                case ColorEnum.Grey:    return Color.grey;
                case ColorEnum.Black:   return Color.black;
                case ColorEnum.Gray:    return Color.gray;
                case ColorEnum.Yellow:  return Color.yellow;
                case ColorEnum.Magenta: return Color.magenta;
                case ColorEnum.White:   return Color.white;

                // Any value without a case, such as an undefined integer cast to ColorEnum, gives
                // transparent Color.clear.
                default: return Color.clear;
            }
        }
    }

    public class EnumMaskAttribute : PropertyAttribute { }
    public class HideVariableAttribute : PropertyAttribute { }

    [Serializable, Obsolete("Unity now support serialization of all primitive types.")]
    public class Int16S {
        [SerializeField] private byte[] _bytes;
        /// <summary>
        /// True when the bytes were written on a little-endian machine; on read it decides whether
        /// to reverse them.
        /// </summary>
        [SerializeField] private bool   _endianness;

        public Int16S() {
            _bytes = BitConverter.GetBytes((short)0);
            _endianness = BitConverter.IsLittleEndian;
        }

        public Int16S(short var) {
            _bytes = BitConverter.GetBytes(var);
            _endianness = BitConverter.IsLittleEndian;
        }

        public static implicit operator short(Int16S var) {
            short n;
            try {
                // Bytes are reversed only when byte orders differ; e.g. little-endian bytes read
                // on a big-endian machine are flipped before decoding.
                byte[] toConvert = (BitConverter.IsLittleEndian == var._endianness) ? (var._bytes) : (var._bytes.Reverse().ToArray());
                n = BitConverter.ToInt16(toConvert, 0);
            }
            catch {
                n = 0;
            }
            return n;
        }

        public static implicit operator Int16S(short var) {
            return new Int16S(var);
        }
    }

    [Serializable, Obsolete("Unity now support serialization of all primitive types.")]
    public class Int64S {
        [SerializeField] private byte[] _bytes;
        [SerializeField] private bool   _endianness;

        public Int64S() {
            _bytes = BitConverter.GetBytes((long)0);
            _endianness = BitConverter.IsLittleEndian;
        }

        public Int64S(long var) {
            _bytes = BitConverter.GetBytes(var);
            _endianness = BitConverter.IsLittleEndian;
        }

        public static implicit operator long(Int64S var) {
            long n;
            try {
                // Same byte-order check as Int16S; ToInt64 needs eight bytes starting at index 0,
                // otherwise the catch returns 0.
                byte[] toConvert = (BitConverter.IsLittleEndian == var._endianness) ? (var._bytes) : (var._bytes.Reverse().ToArray());
                n = BitConverter.ToInt64(toConvert, 0);
            }
            catch {
                n = 0;
            }
            return n;
        }

        public static implicit operator Int64S(long var) {
            return new Int64S(var);
        }
    }
}
