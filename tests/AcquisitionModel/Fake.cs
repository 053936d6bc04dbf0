/*
 * Builds test doubles for model interfaces with a RealProxy. Of fills a name-to-value map from
 * alternating name and value arguments and returns the transparent proxy, and Invoke answers every
 * call on that proxy from the map. SignalArray is a list of signals that also implements
 * ISignalArray.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Tests.AcquisitionModel
{
    /// <summary>
    /// Test object for a model interface: property getters and parameterless methods return the
    /// values given by name, setters store them, everything else returns a default.
    /// </summary>
    internal class Fake : RealProxy
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private Fake(Type type) : base(type) { }

        public static T Of<T>(params object[] nameValuePairs)
        {
            Fake fake = new Fake(typeof(T));
            // Arguments alternate name and value, so their count must be even and every name must
            // be a string.
            for (int i = 0; i < nameValuePairs.Length; i += 2)
                fake.values[(string)nameValuePairs[i]] = nameValuePairs[i + 1];
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            MethodInfo method = (MethodInfo)call.MethodBase;
            // The get_ or set_ prefix is removed, so a property's getter and setter share the
            // property name as their key, and a parameterless method is looked up by its own name.
            string name = method.Name.StartsWith("get_") || method.Name.StartsWith("set_") ? method.Name.Substring(4) : method.Name;
            object result;
            // Hashing and equality go by the identity of the proxy, so a fake can serve as a
            // dictionary key, as the signal-to-bytes maps in CalibrationTests need.
            if (method.Name == "GetHashCode")
                result = RuntimeHelpers.GetHashCode(this);
            else if (method.Name == "Equals")
                result = ReferenceEquals(call.Args[0], GetTransparentProxy());
            else if (method.Name.StartsWith("set_"))
            {
                values[name] = call.Args[0];
                result = null;
            }
            else if (!values.TryGetValue(name, out result) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                result = Activator.CreateInstance(method.ReturnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    internal class SignalArray : List<ISignal>, ISignalArray
    {
    }
}
