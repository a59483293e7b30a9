/*
 * Maps message type codes to command factories found by reflection, and runs the commands built
 * from them. The constructor scans the given assemblies once and emits a small delegate for each
 * code, which calls that command's parameterless constructor. ExecuteCommandAsync either builds a
 * command from a code and its data or runs one already built. While a command with an Id is
 * running, it sits in a shared concurrent map so CancelCommand can reach it from another thread. A
 * command with an Id gets a response stream that starts with its 16-byte id and a status byte: 0
 * for success, or 1 followed by the serialized exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;

namespace Privobex.Agents
{
    internal sealed class AgentCommandDispatcher
    {
        /// <summary>
        /// Keyed by message type code; it is filled once in the constructor and only read
        /// afterwards.
        /// </summary>
        private readonly SortedList<int, Func<AgentCommand>> commandFactories;
        /// <summary>
        /// Holds the running commands that have an Id, so CancelCommand can find them; the finally
        /// block in ExecuteCommandAsync removes each entry.
        /// </summary>
        private ConcurrentDictionary<Guid, AgentCommand> executingCommands = new ConcurrentDictionary<Guid, AgentCommand>();

        public AgentCommandDispatcher(params Assembly[] assemblies)
        {
            this.commandFactories = GetCommands(assemblies);
        }

        /// <summary>
        /// Builds a fresh instance on each call. An unmapped code and a factory that returns null
        /// both end as UnknownCommand.
        /// </summary>
        public AgentCommand GetCommand(int code)
        {
            if (!this.commandFactories.TryGetValue(code, out var factory))
                throw new AgentConnectionException(AgentConnectionError.UnknownCommand);

            var command = factory();
            if (command == null)
                throw new AgentConnectionException(AgentConnectionError.UnknownCommand);

            return command;
        }
        /// <summary>
        /// Deserialization failures are wrapped as SerializationError and thrown to the caller,
        /// while errors from running the command are turned into a response by the overload below.
        /// </summary>
        public Task<Stream> ExecuteCommandAsync(int code, Stream data)
        {
            var command = this.GetCommand(code);

            try
            {
                command.DeserializeInternal(data);
            }
            catch (Exception ex)
            {
                throw new AgentConnectionException(AgentConnectionError.SerializationError, ex);
            }

            return this.ExecuteCommandAsync(command);
        }
        /// <summary>
        /// Returns null when the command has no Id; such a command gets no response, even when it
        /// fails.
        /// </summary>
        public async Task<Stream> ExecuteCommandAsync(AgentCommand command)
        {
            // Registered before running, so a cancel that arrives during execution finds it; a
            // second command with the same Id replaces the first in the map.
            if (command.Id != null)
                this.executingCommands[command.Id.Value] = command;

            try
            {
                // Commands with a typed response only take this path when they have an Id; without
                // one they fall through to the plain path below.
                if (command is IAgentCommandWithResponse commandWithResponse && command.Id != null)
                {
                    var responseStream = new MemoryStream();
                    var writer = new BinaryWriter(responseStream);
                    // The header is the 16 id bytes and status 0, written before execution so the
                    // result starts at offset 17.
                    writer.Write(command.Id.Value.ToByteArray());
                    writer.Write((byte)0);
                    try
                    {
                        await commandWithResponse.ExecuteAsync(new OffsetStream(responseStream, responseStream.Position)).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        // On failure it rewinds to offset 16, just past the id, and overwrites the
                        // status with 1. It then writes the exception over any partial result and
                        // truncates, so no leftover result bytes trail the exception.
                        responseStream.Position = Guid.Empty.ToByteArray().Length;
                        responseStream.WriteByte(1);
                        SerializeException(ex, writer);
                        responseStream.SetLength(responseStream.Position);
                    }
                    // Rewound so the caller reads from the id onward.
                    responseStream.Position = 0;
                    return responseStream;
                }

                Exception error = null;
                try
                {
                    await command.ExecuteAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    error = ex;
                }

                // A plain command with an Id still gets a response: its id and the status byte,
                // plus the exception when it failed.
                if (command.Id != null)
                {
                    var responseStream = new MemoryStream();
                    var writer = new BinaryWriter(responseStream);
                    writer.Write(command.Id.Value.ToByteArray());
                    if (error == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        SerializeException(error, writer);
                    }

                    responseStream.Position = 0;
                    return responseStream;
                }

                return null;
            }
            finally
            {
                // Runs whether the command succeeded or threw, so finished ids never stay in the
                // map.
                if (command.Id != null)
                    this.executingCommands.TryRemove(command.Id.Value, out _);
            }
        }
        /// <summary>
        /// Does nothing if no running command has this id, for example when it has already
        /// finished.
        /// </summary>
        public void CancelCommand(Guid id)
        {
            if (this.executingCommands.TryGetValue(id, out var command))
                command.Cancel();
        }

        /// <summary>
        /// Skips dynamic assemblies, abstract types, types without the attribute and types with no
        /// parameterless constructor, public or not. An assembly passed twice is scanned once, and
        /// two types with the same code make SortedList.Add throw, which fails the constructor.
        /// </summary>
        private static SortedList<int, Func<AgentCommand>> GetCommands(params Assembly[] assemblies)
        {
            var commandInfo = assemblies
                .Distinct()
                .Where(a => !a.IsDynamic)
                .SelectMany(a => a.DefinedTypes, (a, t) => new { a, t })
                .Where(a => a.t.IsSubclassOf(typeof(AgentCommand)) && !a.t.IsAbstract)
                .Select(a => new
                {
                    type = a.t,
                    attr = (AgentCommandAttribute)Attribute.GetCustomAttribute(a.t, typeof(AgentCommandAttribute))
                })
                .Where(a => a.attr != null)
                .Select(a => new
                {
                    a.type,
                    a.attr,
                    constructor = a.type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                })
                .Where(a => a.constructor != null)
                .OrderBy(a => a.attr.MessageTypeCode)
                .Select(a => new { a.attr.MessageTypeCode, a.constructor })
                .ToList();

            var commands = new SortedList<int, Func<AgentCommand>>(commandInfo.Count);
            foreach (var item in commandInfo)
            {
                // Each delegate is a two-instruction method that calls the constructor; tying it
                // to the declaring type lets it call non-public constructors.
                var m = new DynamicMethod(string.Empty, typeof(AgentCommand), null, item.constructor.DeclaringType);
                var il = m.GetILGenerator(16);
                il.Emit(OpCodes.Newobj, item.constructor);
                il.Emit(OpCodes.Ret);
                var method = (Func<AgentCommand>)m.CreateDelegate(typeof(Func<AgentCommand>));
                commands.Add(item.MessageTypeCode, method);
            }

            return commands;
        }
        /// <summary>
        /// Writes the message as a length-prefixed string, then attempts the full exception with
        /// BinaryFormatter. If that fails, only the message and whatever bytes were already written
        /// remain, so a reader has to cope with missing formatter data.
        /// </summary>
        public static void SerializeException(Exception exception, BinaryWriter writer)
        {
            writer.Write(exception.Message);
            try { new BinaryFormatter().Serialize(writer.BaseStream, exception); }
            catch { }
        }
    }
}
