/*
 * Enum helpers: GetName looks up the declared name of a value, HasFlag tests bits on a [Flags]
 * enum, and TryParse turns a string into an enum value. TryParse tries three forms in order. First
 * it looks for an exact declared name. Next, for a comma-separated list of names, it ORs their
 * values together, which is allowed only on [Flags] enums. Last, it parses a number as the enum's
 * underlying integer type. Every integer is widened to ulong so that one code path handles all
 * eight underlying types, and the result is built with Enum.ToObject.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BraneDex.Lib;

namespace BraneDex.Lib
{
    /// <summary>
    /// Helper for Enum methods
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Retrieves the name of the constant in the specified enumeration that has the specified value.
        /// </summary>
        /// <param name="thisEnum">
        /// Enumeration Name.
        /// </param>
        /// <returns>
        /// A string containing the name of the enumerated constant in enumType whose value is value; or null if no such constant is found.
        /// </returns>
        public static String GetName(this Enum thisEnum)
        {
            // Enum.GetName returns null for a value that matches no single declared constant, such
            // as a combination of flags.
            return Enum.GetName(thisEnum.GetType(), thisEnum);
        }

        /// <summary>
        /// Determines if the given value has any of the flags turned on that are specified in TEnum
        /// </summary>
        /// <example>
        /// // Given: [Flags] enum VowelSet { a=1, e=2, i=4, o=8, u=16 }
        /// TheNatureOfVowels.HasFlag(VowelSet.a | VowelSet.e | VowelSet.i | VowelSet.o | VowelSet.u) == true;
        /// </example>
        /// <typeparam name="TEnum">Type of the enum to test</typeparam>
        /// <param name="variable">Value to test</param>
        /// <param name="value">Enum value expected</param>
        /// <returns>True - by type, false - by example</returns>
        public static bool HasFlag<TEnum>(this TEnum variable, TEnum value) where TEnum : struct
        {
            // The check happens at run time because the generic constraint only ensures a struct,
            // not an enum.
            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum)
                throw new ArgumentException(String.Format("Type '{0}' is not an enum", enumType.FullName));

            // Does this enum support flag testing?
            if (!Attribute.IsDefined(enumType, typeof(FlagsAttribute)))
                throw new ArgumentException(String.Format("Type '{0}' has not Flag attribute.", enumType.FullName));

            // Both values are widened to ulong, so the bit test works the same for every
            // underlying type; signed ones go through long, so a negative value keeps its bits.
            bool unsigned = Type.GetTypeCode(enumType) == TypeCode.UInt64;
            ulong num = unsigned ? Convert.ToUInt64(value) : (ulong)Convert.ToInt64(value);
            ulong num2 = unsigned ? Convert.ToUInt64(variable) : (ulong)Convert.ToInt64(variable);
            // Every bit of value must be set in variable. For example, with a=1, e=2, i=4, a
            // variable of a|e|i (7) tested against a|e (3) gives 7 & 3 = 3, which equals 3, so the
            // result is true. A value of 0 always gives true.
            return (num2 & num) == num;
        }

        /// <summary>
        /// Converts the string representation of the name or numeric value of one or more enumerated constants to an equivalent enumerated object. A return value indicates whether the conversion succeeded.
        /// </summary>
        /// <param name="value">A string containing the name or value to convert.</param>
        /// <param name="result">When this method returns, result contains an object of type TEnum whose value is represented by value if the parse operation succeeds. If the parse operation fails, result contains the default value of the underlying type of TEnum. Note that this value need not be a member of the TEnum enumeration. This parameter is passed uninitialized.</param>
        /// <typeparam name="TEnum">Type of the enum to parse to</typeparam>
        /// <returns>True - success</returns>
        public static bool TryParse<TEnum>(string value, out TEnum result) where TEnum : struct
        {
            char[] values_separator = new char[] { ',' };

            // Null and empty strings return false before the enum check, so even a non-enum TEnum
            // does not throw for them.
            if (string.IsNullOrEmpty(value))
            {
                result = default(TEnum);
                return false;
            }

            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum)
                throw new ArgumentException(String.Format("Type '{0}' is not an enum", enumType.FullName));

            result = default(TEnum);

            // IsDefined with a string compares declared names exactly and is case-sensitive. A
            // numeric string such as "1" does not match here and goes on to the numeric branch.
            if (Enum.IsDefined(enumType, value))
            {
                result = (TEnum)Enum.Parse(enumType, value);
                return true;
            }

            var enumValues = Enum.GetValues(enumType);
            if (enumValues.Length == 0)
                return false;

            // Type.GetTypeCode of an enum type gives the code of its underlying integer type, and
            // both branches below switch on that code.
            var typeCode = Type.GetTypeCode(enumValues.GetValue(0).GetType());

            // Any comma marks a list of names. Numbers are not accepted inside a list, so "1,2"
            // fails.
            if (value.IndexOf(',') != -1)
            {
                if (!Attribute.IsDefined(enumType, typeof(FlagsAttribute)))
                    return false;

                //Composite value

                //Build a dictionary of declared enum values and their names
                var valuesDictionary = new Dictionary<string, object>();
                // GetNames and GetValues list entries in the same order, so index i pairs each
                // name with its own value.
                var declaredNames = Enum.GetNames(enumType);
                for (var i = 0; i < declaredNames.Length; i++)
                    valuesDictionary.Add(declaredNames[i], enumValues.GetValue(i));

                ulong longResult = 0;
                // Every piece must be a declared name after trimming. An empty piece, as in
                // "a,,e", or a piece in a different case makes the whole parse return false.
                foreach (var nameValue in value.Split(values_separator))
                {
                    string name = nameValue.Trim();

                    if (!valuesDictionary.ContainsKey(name))
                        return false;

                    var itemValue = valuesDictionary[name];
                    ulong itemNumeric;

                    switch (typeCode)
                    {
                        // Signed values are cast through the unsigned type of the same width, so
                        // negative values keep only that width's bits and are not sign-extended
                        // into the upper bits of the ulong.
                        case TypeCode.Byte:
                            itemNumeric = (byte)itemValue;
                            break;
                        case TypeCode.SByte:
                            itemNumeric = (byte)(sbyte)itemValue;
                            break;
                        case TypeCode.Int16:
                            itemNumeric = (ushort)(short)itemValue;
                            break;
                        case TypeCode.Int32:
                            itemNumeric = (uint)(int)itemValue;
                            break;
                        case TypeCode.Int64:
                            itemNumeric = (ulong)(long)itemValue;
                            break;
                        case TypeCode.UInt16:
                            itemNumeric = (ushort)itemValue;
                            break;
                        case TypeCode.UInt32:
                            itemNumeric = (uint)itemValue;
                            break;
                        case TypeCode.UInt64:
                            itemNumeric = (ulong)itemValue;
                            break;
                        default:
                            return false;
                    }

                    // For example, "a, e" on VowelSet gives 1 | 2 = 3.
                    longResult |= itemNumeric;
                }

                // The OR of all listed names becomes the result, even if no single declared
                // constant has that value.
                result = (TEnum)Enum.ToObject(enumType, longResult);
                return true;
            }

            //Numeric value

            switch (typeCode)
            {
                // The string is parsed with the underlying type's own TryParse, so values outside
                // that type's range fail. For example, "300" fails for a byte-based enum. A number
                // in range that is not a declared member is still accepted: "99" gives (TEnum)99.
                case TypeCode.SByte:
                    sbyte sb;
                    if (!sbyte.TryParse(value, out sb))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, sb);
                    break;
                case TypeCode.Byte:
                    byte b;
                    if (!byte.TryParse(value, out b))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, b);
                    break;
                case TypeCode.Int16:
                    short si;
                    if (!short.TryParse(value, out si))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, si);
                    break;
                case TypeCode.UInt16:
                    ushort sui;
                    if (!ushort.TryParse(value, out sui))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, sui);
                    break;
                case TypeCode.Int32:
                    int i;
                    if (!int.TryParse(value, out i))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, i);
                    break;
                case TypeCode.UInt32:
                    uint ui;
                    if (!uint.TryParse(value, out ui))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, ui);
                    break;
                case TypeCode.Int64:
                    long l;
                    if (!long.TryParse(value, out l))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, l);
                    break;
                case TypeCode.UInt64:
                    ulong ul;
                    if (!ulong.TryParse(value, out ul))
                        return false;
                    result = (TEnum)Enum.ToObject(enumType, ul);
                    break;
                // Any other underlying type code returns false, with result left at
                // default(TEnum).
                default:
                    return false;
            }

            return true;
        }
    }
}
