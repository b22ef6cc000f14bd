using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SyvoRix.Tests
{
    /// <summary>
    /// Test helper: an object of one or more interfaces whose members answer through a function of
    /// the member's name and arguments; what the function leaves null is the member type's default.
    /// Members of an interface that Forward names are handed to the object given for it.
    /// </summary>
    sealed class Answering : RealProxy, IRemotingTypeInfo
    {
        readonly Func<string, object[], object> m_Answer;
        readonly Type[] m_Types;

        Answering(Type type, Type[] also, Func<string, object[], object> answer) : base(type)
        {
            m_Answer = answer;
            m_Types = new[] { type }.Concat(also).ToArray();
        }

        public static T Create<T>(Func<string, object[], object> answer, params Type[] also)
        {
            return (T)new Answering(typeof(T), also, answer).GetTransparentProxy();
        }

        public readonly System.Collections.Generic.Dictionary<Type, object> Forward = new System.Collections.Generic.Dictionary<Type, object>();

        public static T Create<T>(Func<string, object[], object> answer, Type also, object target)
        {
            Answering proxy = new Answering(typeof(T), new[] { also }, answer);
            proxy.Forward[also] = target;
            return (T)proxy.GetTransparentProxy();
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return m_Types.Any(t => fromType.IsAssignableFrom(t));
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object target;
            if (Forward.TryGetValue(call.MethodBase.DeclaringType, out target))
            {
                object[] args = call.Args;
                object result = call.MethodBase.Invoke(target, args);
                return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
            }
            Type ret = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object value = m_Answer(call.MethodName, call.Args);
            if (value == null && ret.IsValueType && ret != typeof(void))
                value = Activator.CreateInstance(ret);
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
