/*
 * Returns a StatusCode's Description attribute text by looking up its enum member name through
 * reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Cp210xWrapper {
  public static class StatusCodeExtension {
    public static string GetDescription(this StatusCode code) {
      Type type = code.GetType();
      return ((DescriptionAttribute)(type.GetMember(type.GetEnumName(code))[0].GetCustomAttribute(typeof(DescriptionAttribute)))).Description;
    }
  }
}
