/*
 * Carries a reflected method call to the agent and runs it there. Serialize writes the method's
 * identity first: the declaring type name, the method name and the parameter type names. One
 * formatter payload with the target and the arguments follows. Deserialize reads these back in the
 * same order and resolves the type and the exact overload before it reads the payload.
 * GetResponseAsync invokes the resolved method, and the result crosses back as a one-element
 * array.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading.Tasks;

namespace Privobex.Agents.Commands
{
    /// <summary>
    /// Invokes a method on the agent. The method travels as its declaring type, name and parameter types; the
    /// target object, the arguments and the result travel through the binary formatter, so they must be
    /// serializable. An exception thrown by the method comes back as itself.
    /// </summary>
    [AgentCommand(10)]
    internal sealed class InvokeMethodCommand : AgentCommand<object>
    {
        /// <summary>
        /// Without NonPublic and Static, Deserialize could not find again the private and static
        /// methods that Serialize describes.
        /// </summary>
        private const BindingFlags AllMethods = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public MethodBase Method { get; set; }
        public object TargetObject { get; set; }
        public object[] Arguments { get; set; }

        public override Task<object> GetResponseAsync()
        {
            try
            {
                return Task.FromResult(this.Method.Invoke(this.TargetObject, this.Arguments));
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                // Reflection wraps whatever the invoked method throws in
                // TargetInvocationException, and unwrapping returns the method's own exception in
                // a faulted task. Errors raised by Invoke itself, such as a wrong argument count,
                // are not caught here and throw out of GetResponseAsync directly.
                return Task.FromException<object>(ex.InnerException);
            }
        }

        protected override void Serialize(Stream stream)
        {
            var writer = new BinaryWriter(stream, Encoding.UTF8);
            writer.Write(this.Method.DeclaringType.AssemblyQualifiedName);
            writer.Write(this.Method.Name);
            var parameters = this.Method.GetParameters();
            writer.Write(parameters.Length);
            foreach (var p in parameters)
                writer.Write(p.ParameterType.AssemblyQualifiedName);

            new BinaryFormatter().Serialize(stream, new object[] { this.TargetObject, this.Arguments });
        }
        protected override void Deserialize(Stream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8);
            // Passing true makes a name that cannot be resolved throw here instead of yielding a
            // null type.
            var type = Type.GetType(reader.ReadString(), true);
            var name = reader.ReadString();
            var parameterTypes = new Type[reader.ReadInt32()];
            for (int i = 0; i < parameterTypes.Length; i++)
                parameterTypes[i] = Type.GetType(reader.ReadString(), true);

            // Constructors are named ".ctor" and GetMethods does not list them, so they go through
            // GetConstructor. Other methods match on name plus the exact sequence of parameter
            // types, and the first match wins, so Parse(string) and Parse(string, IFormatProvider)
            // resolve separately.
            this.Method = name == ".ctor"
                ? (MethodBase)type.GetConstructor(AllMethods, null, parameterTypes, null)
                : type.GetMethods(AllMethods).FirstOrDefault(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameterTypes));
            if (this.Method == null)
                throw new MissingMethodException(type.FullName, name);

            var values = (object[])new BinaryFormatter().Deserialize(stream);
            this.TargetObject = values[0];
            this.Arguments = (object[])values[1];
        }
        public override void SerializeResponse(Stream stream, object result)
        {
            new BinaryFormatter().Serialize(stream, new[] { result });
        }
        public override object DeserializeResponse(Stream stream)
        {
            return ((object[])new BinaryFormatter().Deserialize(stream))[0];
        }
    }
}
