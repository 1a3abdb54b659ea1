/*
 * Reads DescriptionAttribute text from enum members and maps text back to members. The attributes
 * in this document derive from DescriptionAttribute, so their Description values are what these
 * methods see.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace TalvoDex.Core.Shared.Helpers
{
    public static class EnumsHelper
    {
        public static string GetDescription(System.Enum value)
        {
            // A value with no named member, such as a combination of flags, finds no member, so
            // the method falls back to ToString.
            System.Reflection.MemberInfo memberInfo = value.GetType().GetMember(value.ToString()).FirstOrDefault();
            DescriptionAttribute attribute = memberInfo == null ? null : memberInfo.GetCustomAttribute(typeof(DescriptionAttribute)) as DescriptionAttribute;
            if (attribute != null)
            {
                return attribute.Description;
            }
            return value.ToString();
        }

        public static List<string> GetDescriptions(Type type)
        {
            List<string> result = new List<string>();

            foreach (var item in Enum.GetValues(type))
            {
                result.Add(GetDescription(item as Enum));
            }

            return result;
        }

        /// <summary>
        /// Linear search that returns the first member whose description equals the text exactly,
        /// or null if none does; a member without a description matches its own name.
        /// </summary>
        public static Enum GetEnumByDescription(Type type, string description)
        {
            foreach (var item in Enum.GetValues(type))
            {
                if (GetDescription(item as Enum) == description)
                {
                    return item as Enum;
                }
            }

            return null;
        }
    }
}
