// Stand-in for Boo's runtime (Boo.Lang.dll), which no registry serves: the late-bound member
// access, arithmetic and coercion that the scripts' compiled UnityScript calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Sets the public property or field of that name, coercing numbers to its type.</summary>
        public static object SetProperty(object target, string name, object value)
        {
            var type = target.GetType();
            var property = type.GetProperty(name);
            if (property != null)
            {
                property.SetValue(target, Coerce(value, property.PropertyType));
                return value;
            }
            var field = type.GetField(name) ?? throw new MissingMemberException(type.Name, name);
            field.SetValue(target, Coerce(value, field.FieldType));
            return value;
        }

        /// <summary>op_Addition or op_Subtraction on boxed numbers, in the wider of their types.</summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            double a = Convert.ToDouble(lhs, CultureInfo.InvariantCulture), b = Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
            var result = operatorName switch
            {
                "op_Addition" => a + b,
                "op_Subtraction" => a - b,
                _ => throw new MissingMethodException(operatorName),
            };
            var wider = lhs is double || rhs is double ? typeof(double) : lhs is float || rhs is float ? typeof(float)
                : lhs is long || rhs is long ? typeof(long) : typeof(int);
            return Convert.ChangeType(result, wider, CultureInfo.InvariantCulture);
        }

        private static object Coerce(object value, Type toType) =>
            value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
    }
}
