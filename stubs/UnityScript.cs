// Stand-in for UnityScript's runtime (UnityScript.Lang.dll), which no registry serves: the
// late-bound calls and builtins that the scripts' compiled UnityScript makes.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static object GetProperty(object target, string name)
        {
            var type = target.GetType();
            var property = type.GetProperty(name);
            return property != null ? property.GetValue(target)
                : (type.GetField(name) ?? throw new MissingMemberException(type.Name, name)).GetValue(target);
        }

        /// <summary>Calls the public method; one that returns IEnumerator starts as a coroutine on a MonoBehaviour.</summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException(target.GetType().Name, name);
            var result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            if (result is IEnumerator routine && target is MonoBehaviour behaviour)
                behaviour.StartCoroutine(routine);
            return result;
        }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
