/*
 * Static helpers over Type.InvokeMember that call a method, read a property or write a property by
 * name on an object whose type is known only at run time, such as a COM automation object. Each
 * single-value overload wraps its value into a one-element array and delegates to the array
 * overload. The overloads without a value pass null, which binds to the object[] overload and
 * means no arguments.
 */
using System.Reflection;
using System.Runtime.InteropServices;

namespace Norledor
{
    public class LateBinding
    {
        public static object InvokeMethod(object lateObject, string lateMember)
        {
            return InvokeMethod(lateObject, lateMember, null);
        }

        public static object InvokeMethod(object lateObject, string lateMember, object lateValue)
        {
            return InvokeMethod(lateObject, lateMember, new object[] { lateValue });
        }

        public static object InvokeMethod(object lateObject, string lateMember, object[] lateValue)
        {
            return lateObject.GetType().InvokeMember(lateMember, BindingFlags.InvokeMethod,
                null, lateObject, lateValue);
        }

        public static object GetProperty(object lateObject, string lateMember)
        {
            return GetProperty(lateObject, lateMember, null);
        }

        public static object GetProperty(object lateObject, string lateMember, object lateValue)
        {
            return GetProperty(lateObject, lateMember, new object[] { lateValue });
        }

        public static object GetProperty(object lateObject, string lateMember, object[] lateValue)
        {
            return lateObject.GetType().InvokeMember(lateMember, BindingFlags.GetProperty,
                null, lateObject, lateValue);
        }

        public static void SetProperty(object lateObject, string lateMember, object lateValue)
        {
            SetProperty(lateObject, lateMember, new object[] { lateValue });
        }

        public static void SetProperty(object lateObject, string lateMember, object[] lateValue)
        {
            lateObject.GetType().InvokeMember(lateMember, BindingFlags.SetProperty,
                null, lateObject, lateValue);
        }

        /// <summary>
        /// Calls Marshal.ReleaseComObject repeatedly until the returned reference count reaches
        /// zero, so every reference the runtime wrapper holds is dropped, not just one; null or
        /// non-COM arguments are skipped and any exception is swallowed.
        /// </summary>
        public static void ReleaseComObject(object o)
        {
            try
            {
                if (o != null && Marshal.IsComObject(o))
                {
                    int i;
                    do
                    {
                        i = Marshal.ReleaseComObject(o);
                    } while (i > 0);
                }
            }
            catch
            {
            }
            finally
            {
                o = null;
            }
        }
    }
}
