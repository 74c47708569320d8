/*
 * Converts between enum members, their names, their numeric values and the text of their
 * DescriptionAttribute, using reflection over the enum type given as T. Most generic methods first
 * check that T is an enum and throw InvalidOperationException if not. Lookups from a value to a
 * description parse the input into a member and pass it to getDescriptionFromEnum, which falls
 * back to the member name when no attribute is present. Lookups from a description back to a
 * member scan the enum's public fields. The class keeps no state, so calls can be made in any
 * order.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Ipe300Utility
{
    class EnumConverterManager
    {
	
        /// <summary>
        /// value의 EnumDescription을 string 형태로 return함.
        /// </summary>
        public string getDescriptionFromValue<T>(int value)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // The int is turned into a string because Enum.Parse accepts numeric strings; an
            // undefined number such as 99 still parses, its ToString is "99", no field has that
            // name, and "No Define!" comes back.
            return getDescriptionFromEnum((Enum)Enum.Parse(typeof(T), value.ToString()));
        }

        /// <summary>
        /// value의 EnumDescription을 string 형태로 return함.
        /// </summary>
        public string getDescriptionFromValue<T>(string value)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // The value may be a member name or a numeric string; a name that is not defined makes
            // Enum.Parse throw ArgumentException.
            return getDescriptionFromEnum((Enum)Enum.Parse(typeof(T), value));
        }

        /// <summary>
        /// Enum의 Description을 String 배열로 반환함.
        /// </summary>
        public string[] getAllDescription<T>()
        {
            int nCnt = 0;
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // One slot per name, filled in the order Enum.GetNames gives, with each name parsed
            // back and passed through the description lookup.
            string[] rtn = new string[Enum.GetNames(typeof(T)).Length];
            foreach (string enumValue in Enum.GetNames(typeof(T)))
            {
                rtn[nCnt++] = getDescriptionFromValue<T>(enumValue.ToString());
            }

            return rtn;
        }

        /// <summary>
        /// Enum의 Name을 String 배열로 반환함.
        /// </summary>
        public string[] getAllName<T>()
        {
            int nCnt = 0;
            Type enumType = typeof(T);
            if (!enumType.IsEnum) throw new InvalidOperationException();
                
            string[] rtn = new string[ Enum.GetNames(typeof(T)).Length];
            foreach (string enumValue in Enum.GetNames(typeof(T))) {
                rtn[nCnt++] = enumValue.ToString();
            }

            return rtn;
        }

        /// <summary>
        /// Enum의 Value을 String 배열로 반환함.
        /// </summary>
        public string[] getAllValue<T>()
        {
            int nCnt = 0;
            Type enumType = typeof(T);
            if (!enumType.IsEnum) throw new InvalidOperationException();

            string[] rtn = new string[Enum.GetNames(typeof(T)).Length];
            // Each boxed value is unboxed as ushort, which only works when the enum's underlying
            // type is ushort; any other underlying type throws InvalidCastException here.
            foreach (ushort enumValue in Enum.GetValues(typeof(T)))
            {
                rtn[nCnt++] = enumValue.ToString();
            }

            return rtn;
        }

         
        /// <summary>
        /// 정의된 Value인지 체크함.
        /// </summary>
        public bool isDefineValue<T>(string value)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // With a string argument Enum.IsDefined matches member names, not numbers, so "1"
            // gives false even when a member has the value 1.
            if (!Enum.IsDefined(typeof(T), value))
                return false;
            else
                return true;
        }

        /// <summary>
        /// 정의된 Name인지 체크함.
        /// </summary>
        public bool isDefineName<T>(string name)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // This is the same name comparison as in isDefineValue, so the two methods give the
            // same result for the same string.
            if (!Enum.IsDefined(typeof(T), name))
                return false;
            else
                return true;
        }

        /// <summary>
        /// ushort형의 Enum 값을 Enum 값으로 변환후에 Return함.
        /// </summary>
        public T valueConvertEnum<T>(ushort value)
        {
            Type enumType = typeof(T);
            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // Any ushort parses, even one with no matching member, so the result may be a T that
            // is not defined.
            return (T)Enum.Parse(typeof(T), value.ToString());
        }

        /// <summary>
        /// string형의 Enum 이름을 Enum 값으로 변환후에 Return함.
        /// </summary>
        public T nameConvertEnum<T>(string name)
        {
            // There is no IsEnum check here, so a non-enum T surfaces as the exception from
            // Enum.Parse rather than InvalidOperationException.
            return (T)Enum.Parse(typeof(T), name);
        }

        /// <summary>
        /// Enum의 Description을 string 형태로 return함.
        /// </summary>
        public string getDescriptionFromEnum(Enum value)
        {
            // For a defined single value, ToString gives the member name and GetField finds it; a
            // combined flags value or an undefined number gives a string with no field, so the
            // result is "No Define!".
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi != null)
            {
                // Only the first Description attribute is used.
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0)
                    return attributes[0].Description;
                else
                    return value.ToString();
            }
            else
                return "No Define!";
        }

        /// <summary>
        /// Description 값과 필드 명이 일치할 경우 해당 문자열과 맵핑된 Enum을 반환함.
        /// </summary>
        /// <typeparam name="T">열거체</typeparam>
        /// <param name="description">설명 또는 필드명</param>
        /// <exception cref="ArgumentException">설명을 찾지 못했을 때</exception>
        /// <exception cref="InvalidOperationException">제네릭형식이 열거체가 아닌 경우</exception>
        public T getEnumFromDescription<T>(string description)
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // A member that has a Description is matched only by that text, and its name is tried
            // only when it has none; with duplicate descriptions the first field found wins.
            foreach (FieldInfo field in enumType.GetFields())
            {
                DescriptionAttribute attrib = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attrib != null)
                {
                    if (attrib.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException("Not found.", "description");
        }

        /// <summary>
        /// Description 값이 일치하는 Value 값으로 반환.
        /// </summary>
        /// <typeparam name="T">열거체</typeparam>
        /// <param name="description">설명</param>
        /// <exception cref="ArgumentException">설명을 찾지 못했을 때</exception>
        /// <exception cref="InvalidOperationException">제네릭형식이 열거체가 아닌 경우</exception>
        public string getValueFromDescription<T>(string description)
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
                throw new InvalidOperationException();

            // Unlike getEnumFromDescription, members without a Description are never matched by
            // their name.
            foreach (FieldInfo field in enumType.GetFields())
            {
                DescriptionAttribute attrib = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attrib != null)
                {
                    // GetRawConstantValue gives the underlying number, so a member declared as 3
                    // yields "3".
                    if (attrib.Description == description)
                        return field.GetRawConstantValue().ToString();
                }
            }

            throw new ArgumentException("Not found.", "description");
        }
    }
}
