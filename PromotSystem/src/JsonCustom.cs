/*
 * Wraps LitJson. ToJson serializes directly. ToObject registers a set of custom importers on its
 * first call, then deserializes and catches any exception, so a failure logs the raw JSON and
 * gives default(T) with successFlag false. The importers let JSON ints or strings (with quotes
 * stripped) fill bool, double and PromotResourceType fields. An int or string that names no
 * defined enum member throws, which fails the whole conversion. EnumIntToString goes the other way
 * and turns enum values into their numeric strings for request bodies.
 */
using System;
using System.Collections.Generic;

namespace PromotSystem
{
    /// <summary>
    /// Json 自定义转换
    /// </summary>
    public class JsonCustom
    {
        /// <summary>
        /// json转为指定类型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ToJson(object obj)
        {
            return LitJson.JsonMapper.ToJson(obj);
        }

        /// <summary>
        /// json转为指定类型
        /// </summary>
        /// <param name="json"></param>
        public static T ToObject<T>(string json)
        {
            // The flag is thrown away, so a failure shows only as default(T), which is null for
            // reference types.
            bool successFlag = false;
            return ToObject<T>(json, ref successFlag);
        }

        /// <summary>
        /// json转为指定类型
        /// </summary>
        /// <param name="json"></param>
        public static T ToObject<T>(string json, ref bool successFlag)
        {
            // The flag is set to true first, so only the catch below can turn it false.
            successFlag = true;
            var result = default(T);
            try
            {
                // Importers registered on JsonMapper apply to every later conversion, so
                // registering once before the first conversion is enough.
                RegisterCustomImporter();
                result = LitJson.JsonMapper.ToObject<T>(json);
            }
            catch (Exception e)
            {
                // Exceptions thrown by the custom importers also land here, so one undefined enum
                // value fails the whole object, not just that field.
                PromotDebug.LogError("JsonTo " + typeof(T) + " Error:" + json + " -> Exception:" + e.Message);
                successFlag = false;
            }
            return result;
        }

        static bool needRegisterCustomImporter = true;

        static void RegisterCustomImporter()
        {
            if (needRegisterCustomImporter)
            {
#pragma warning disable CS0612 // 类型或成员已过时
                // Each registration pairs one JSON value kind with one target type. For example,
                // an int 1 and a string "1" both reach a bool field as true.
                LitJson.JsonMapper.RegisterImporter<int, bool>(ImporterFunc_Bool);
                LitJson.JsonMapper.RegisterImporter<string, bool>(ImporterFunc_Bool);
                LitJson.JsonMapper.RegisterImporter<string, double>(ImporterFunc_Float);
                LitJson.JsonMapper.RegisterImporter<int, PromotResourceType>(ImporterFunc_PromotResourceType);
                LitJson.JsonMapper.RegisterImporter<string, PromotResourceType>(ImporterFunc_PromotResourceType);
#pragma warning restore CS0612 // 类型或成员已过时
                needRegisterCustomImporter = false;
            }
        }

        static bool ImporterFunc_Bool(string input)
        {
            int value = 0;
            if (!string.IsNullOrEmpty(input))
            {
                // Quotes are stripped before parsing, so a value holding "1" parses as 1. Text
                // such as true fails to parse, is logged and gives false.
                input = input.Replace("\"", "");
                try
                {
                    value = int.Parse(input);
                }
                catch (Exception e)
                {
                    PromotDebug.LogError(string.Format("String ({0}) To Bool, Except:{1}", input, e.Message));
                }
            }
            return ImporterFunc_Bool(value);
        }

        static bool ImporterFunc_Bool(int input)
        {
            // Only exactly 1 maps to true; 0, 2 or -1 all map to false.
            return input == 1;
        }

        static double ImporterFunc_Float(string input)
        {
            double value = 0;
            if (!string.IsNullOrEmpty(input))
            {
                input = input.Replace("\"", "");
                try
                {
                    // Invariant culture reads "3.5" as 3.5 whatever the device locale. A failed
                    // parse is logged and gives 0.
                    value = double.Parse(input, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    PromotDebug.LogError(string.Format("String ({0}) To double, Except:{1}", input, e.Message));
                }
            }
            return value;
        }

        static PromotResourceType ImporterFunc_PromotResourceType(string input)
        {
            int value = 0;
            if (!string.IsNullOrEmpty(input))
            {
                input = input.Replace("\"", "");
                try
                {
                    // A failed parse leaves 0, which still goes through the defined-value check in
                    // the int overload.
                    value = int.Parse(input);
                }
                catch (Exception e)
                {
                    PromotDebug.LogError(string.Format("String ({0}) To PromotResourceType, Except:{1}", input, e.Message));
                }
            }
            return ImporterFunc_PromotResourceType(value);
        }

        static PromotResourceType ImporterFunc_PromotResourceType(int input)
        {
            PromotResourceType temp = (PromotResourceType)input;
            // An enum value with no named member prints as its plain number, so equal strings mean
            // the input is undefined. For example, if 99 is not a member, it prints "99" and
            // throws.
            if (temp.ToString() == input.ToString())
            {
                throw new Exception("Error value " + input + " for PromotResourceType type");
            }
            return temp;
        }

        public static List<string> EnumIntToString(params PromotResourceType[] array)
        {
            var list = new List<string>();
            list.Clear();
            for (int i = 0; i < array.Length; i++)
            {
                // Each value is sent as its underlying number, e.g. a member whose value is 2
                // becomes "2".
                list.Add(((int)array[i]).ToString());
            }
            return list;
        }
    }
}
