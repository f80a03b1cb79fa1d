using System;
using System.Linq;
using System.Reflection;

namespace RTSEngine.Utils
{
    public static class TypeInvoker
    {
        /// <summary>
        /// Dynamically get a class from a type and instance it
        /// </summary>
        /// <param name="pTypeName">Full name of the class to instance</param>
        /// <param name="pParameters"></param>
        /// <returns></returns>
        public static object InvokeConstructor(string pTypeName, params Object[] pParameters)
        {
            //search in the entry assembly first
            Assembly assembly = Assembly.GetEntryAssembly();
            // The name must be namespace-qualified. Passing false returns null instead of
            // throwing.
            Type entryType = assembly.GetType(pTypeName, false);
            if(entryType == null)
            {
                assembly = Assembly.GetExecutingAssembly();
                Type executingType = assembly.GetType(pTypeName,false);
                //if not found
                if (executingType == null) return null;
                return executingType.InvokeMember(null,
                    BindingFlags.CreateInstance,
                    null,
                    null,
                    pParameters);
            }

            return entryType.InvokeMember(null,
                BindingFlags.CreateInstance,
                null,
                null,
                pParameters);
        }
    }
}
