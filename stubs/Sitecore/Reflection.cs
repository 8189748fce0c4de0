// Stand-in for Sitecore's reflection helpers (Sitecore.Reflection.ReflectionUtil).
using System;
using System.Reflection;

namespace Sitecore.Reflection
{
  public static class ReflectionUtil
  {
    // The method of that name and those parameter types; null when there is none.
    public static MethodInfo GetMethod(Type type, string methodName, bool includeNonPublic, bool includeInherited, bool includeStatic, Type[] parameterTypes)
    {
      var flags = BindingFlags.Instance | BindingFlags.Public;
      if (includeNonPublic)
        flags |= BindingFlags.NonPublic;
      if (!includeInherited)
        flags |= BindingFlags.DeclaredOnly;
      if (includeStatic)
        flags |= BindingFlags.Static;
      return type.GetMethod(methodName, flags, null, parameterTypes, null);
    }
  }
}
