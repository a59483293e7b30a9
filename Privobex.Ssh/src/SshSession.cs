/*
 * Runs SSH work over libssh2: it opens a TCP socket, does the handshake, logs in with a password
 * or key pair, and then runs remote commands whose output is streamed as lines. The native session
 * is set non-blocking, so every libssh2 call goes through one of the Invoke wrappers. These
 * wrappers hold a single semaphore, poll every 5 ms while the library reports Again, and turn
 * negative results into SshException or SftpException. An SFTP channel is built lazily on first
 * use. Dispose tears things down in order: the SFTP channel, then the disconnect, then the native
 * session, then the socket and semaphore.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Privobex.Ssh
{
    public sealed partial class SshSession : IDisposable
    {
        /// <summary>
        /// Created on the first read of Sftp; Dispose sets it to null after disposing a created
        /// channel, so Sftp returns null from then on.
        /// </summary>
        private Lazy<SftpChannel> sftpChannel;
        /// <summary>
        /// Allows one holder at a time, so only one native call on this session runs at once; each
        /// Invoke wrapper takes it around its whole retry loop.
        /// </summary>
        private SemaphoreSlim mutex = new SemaphoreSlim(1, 1);
        private CancellationTokenSource disposer = new CancellationTokenSource();

        /// <summary>
        /// Native libssh2 session handle, freed in Dispose; the socket is stored here only once the
        /// handshake succeeds.
        /// </summary>
        internal IntPtr session;
        internal Socket socket;
        /// <summary>
        /// Set only by HandshakeAsync; DisconnectAsync sends nothing unless this is true.
        /// </summary>
        private bool connected;
        private bool disposed;

        private SshSession()
        {
            // Passing zero for every callback makes libssh2 use its default allocators and no user
            // data.
            this.session = NativeMethods.libssh2_session_init_ex(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            // Non-blocking mode makes libssh2 calls return Again instead of waiting on the socket,
            // which the Invoke loops then retry.
            NativeMethods.libssh2_session_set_blocking(this.session, 0);
            this.sftpChannel = new Lazy<SftpChannel>(this.CreateSftpChannel);
        }

        /// <summary>
        /// Finalizer path: only the native session is freed, since managed members may already be
        /// finalized.
        /// </summary>
        ~SshSession() => this.Dispose(false);

        public SftpChannel Sftp => this.sftpChannel?.Value;

        public static Task<SshSession> ConnectAsync(string hostName, string userName, SecureString password, CancellationToken cancellationToken)
        {
            return ConnectAsync(hostName, 22, userName, password, cancellationToken);
        }
        public static Task<SshSession> ConnectAsync(string hostName, string userName, string password, CancellationToken cancellationToken)
        {
            return ConnectAsync(hostName, 22, userName, password, cancellationToken);
        }
        /// <summary>
        /// The plain string is copied into a read-only SecureString so that both password paths
        /// share one implementation.
        /// </summary>
        public static Task<SshSession> ConnectAsync(string hostName, int port, string userName, string password, CancellationToken cancellationToken)
        {
            if (password == null)
                throw new ArgumentNullException(nameof(password));

            return ConnectAsync(hostName, port, userName, GetSecureString(password), cancellationToken);
        }
        
        public static async Task<SshSession> ConnectAsync(string hostName, int port, string userName, SecureString password, CancellationToken cancellationToken)
        {
            // The session is made before the socket so the catch below can dispose it on any
            // failure, including connect errors and cancellation.
            var session = new SshSession();

            Socket socket = null;
            try
            {
                socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                // The connect itself does not observe the token; cancellation is checked only
                // after it completes.
                await Task.Factory.FromAsync<string, int>(socket.BeginConnect, socket.EndConnect, hostName, port, null).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                await session.HandshakeAsync(socket, cancellationToken).ConfigureAwait(false);

                using (var marshaledUserName = new MarshaledString(userName))
                {
                    // The password is copied into unmanaged memory as a NUL-terminated ANSI
                    // string, and its byte length is found by scanning for that terminator. For
                    // example, "abc" gives three bytes before the zero, so passwordLength is 3.
                    var marshaledPassword = Marshal.SecureStringToGlobalAllocAnsi(password);
                    var passwordLength = 0;
                    while (Marshal.ReadByte(marshaledPassword, passwordLength) != 0)
                        passwordLength++;
                    try
                    {
                        await session.InvokeAsync(
                            () => NativeMethods.libssh2_userauth_password_ex(session.session, marshaledUserName.Pointer, marshaledUserName.Length, marshaledPassword, (uint)passwordLength, IntPtr.Zero),
                            cancellationToken).ConfigureAwait(false);

                        return session;
                    }
                    finally
                    {
                        // Zeroes the unmanaged password copy before freeing it, whether the login
                        // succeeded or threw.
                        Marshal.ZeroFreeGlobalAllocAnsi(marshaledPassword);
                    }
                }
            }
            catch
            {
                // Disposing the session also disposes this socket when the handshake stored it;
                // the socket is disposed here too because a failed connect or handshake leaves it
                // unstored.
                socket?.Dispose();
                session.Dispose();
                throw;
            }
        }
        #region Private Keys
        public static Task<SshSession> ConnectAsync(string hostName, string userName, byte[] privateKey, CancellationToken cancellationToken)
        {
            return ConnectAsync(hostName, 22, userName, null, privateKey, null, cancellationToken);
        }
        public static Task<SshSession> ConnectAsync(string hostName, string userName, byte[] publicKey, byte[] privateKey, CancellationToken cancellationToken)
        {
            return ConnectAsync(hostName, 22, userName, publicKey, privateKey, null, cancellationToken);
        }
        public static Task<SshSession> ConnectAsync(string hostName, string userName, byte[] publicKey, byte[] privateKey, string passphrase, CancellationToken cancellationToken)
        {
            return ConnectAsync(hostName, 22, userName, publicKey, privateKey, passphrase, cancellationToken);
        }
        
        /// <summary>
        /// Public-key login from in-memory key data. The public key may be null, and then a zero
        /// pointer and zero length are passed; the private key is required. The passphrase string
        /// is marshaled by the P/Invoke declaration.
        /// </summary>
        public static async Task<SshSession> ConnectAsync(string hostName, int port, string userName, byte[] publicKey, byte[] privateKey, string passphrase, CancellationToken cancellationToken)
        {
            var session = new SshSession();

            Socket socket = null;
            try
            {
                socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
                await Task.Factory.FromAsync<string, int>(socket.BeginConnect, socket.EndConnect, hostName, port, null).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                await session.HandshakeAsync(socket, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                using (var marshaledUserName = new MarshaledString(userName))
                {
                    GCHandle? publicKeyHandle = null;
                    GCHandle? privateKeyHandle = null;
                    try
                    {
                        // This check runs only after connect and handshake, so a null private key
                        // still opens a connection, which the catch then disposes.
                        if (privateKey == null)
                            throw new ArgumentNullException(nameof(privateKey));

                        // Both arrays are pinned so that the addresses handed to libssh2 stay
                        // valid while the call is retried across awaits.
                        if (publicKey != null)
                            publicKeyHandle = GCHandle.Alloc(publicKey, GCHandleType.Pinned);
                        privateKeyHandle = GCHandle.Alloc(privateKey, GCHandleType.Pinned);

                        await session.InvokeAsync(
                            () => NativeMethods.libssh2_userauth_publickey_frommemory(session.session, marshaledUserName.Pointer, new IntPtr(marshaledUserName.Length), publicKeyHandle?.AddrOfPinnedObject() ?? IntPtr.Zero, new IntPtr(publicKey?.Length ?? 0), privateKeyHandle.Value.AddrOfPinnedObject(), new IntPtr(privateKey.Length), passphrase),
                            cancellationToken).ConfigureAwait(false);

                        return session;
                    }
                    finally
                    {
                        // Each handle is freed only if it was allocated, so an exception before
                        // pinning leaves nothing to release.
                        publicKeyHandle?.Free();
                        privateKeyHandle?.Free();
                    }
                }
            }
            catch
            {
                socket?.Dispose();
                session.Dispose();
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Does nothing unless the session exists and the handshake completed. The empty string is
        /// passed as the language tag, and CancellationToken.None keeps the disconnect from being
        /// cut short.
        /// </summary>
        public async Task DisconnectAsync(string reason)
        {
            if (this.session != IntPtr.Zero && this.socket != null && this.connected)
                using (var marshaledReason = new MarshaledString(reason))
                using (var marshaledEmpty = new MarshaledString(string.Empty))
                    await this.InvokeAsync(() => NativeMethods.libssh2_session_disconnect_ex(this.session, NativeMethods.DisconnectReason.ByApplication, marshaledReason.Pointer, marshaledEmpty.Pointer), CancellationToken.None).ConfigureAwait(false);
        }

        public Task<int> ExecuteCommandAsync(string command, Action<string> outputDataReceived, Action<string> errorDataReceived, CancellationToken cancellationToken)
        {
            return this.ExecuteCommandAsync(command, null, outputDataReceived, errorDataReceived, cancellationToken);
        }
        /// <summary>
        /// Runs one command on a fresh "session" channel and reports stdout and stderr line by line
        /// through the callbacks, which may be null. It returns the remote exit status once the
        /// channel is closed; the channel is freed on every path.
        /// </summary>
        public async Task<int> ExecuteCommandAsync(string command, IReadOnlyDictionary<string, string> environmentVariables, Action<string> outputDataReceived, Action<string> errorDataReceived, CancellationToken cancellationToken)
        {
            // The window size is 2 MiB and the maximum packet size is 32 KiB. A zero handle with
            // Again is retried, and any other failure throws through HandleError.
            var channel = await this.InvokeHandleAsync(() => NativeMethods.libssh2_channel_open_ex(this.session, "session", (uint)"session".Length, 2097152u, 32768u, IntPtr.Zero, 0), cancellationToken).ConfigureAwait(false);
            int exitStatus;
            try
            {
                // Environment variables must be set before the command is started; servers may
                // refuse them, and a refusal surfaces as an exception here.
                if (environmentVariables != null)
                    foreach (var variable in environmentVariables)
                        using (var name = new MarshaledString(variable.Key))
                        using (var value = new MarshaledString(variable.Value))
                            await this.InvokeAsync(
                                () => NativeMethods.libssh2_channel_setenv_ex(channel, name.Pointer, name.Length, value.Pointer, value.Length),
                                cancellationToken).ConfigureAwait(false);
                using (var marshaledCommand = new MarshaledString(command))
                    await this.InvokeAsync(
                        () => NativeMethods.libssh2_channel_process_startup(channel, "exec", (uint)"exec".Length, marshaledCommand.Pointer, marshaledCommand.Length),
                        cancellationToken).ConfigureAwait(false);

                const int BUFFER_SIZE = 8192;

                cancellationToken.ThrowIfCancellationRequested();

                // One unmanaged buffer is shared by both streams; each LineDecoder copies the
                // bytes out before the next read reuses it.
                var buffer = Marshal.AllocHGlobal(BUFFER_SIZE);
                const int STDOUT_STREAM_ID = 0;
                const int STDERR_STREAM_ID = 1;
                try
                {
                    // Again is mapped to 0 so that InvokeAsync returns at once instead of
                    // retrying, which lets the loop switch between streams.
                    Func<int> readStdout = () => { var n = NativeMethods.libssh2_channel_read_ex(channel, STDOUT_STREAM_ID, buffer, new IntPtr(BUFFER_SIZE)); return n == (int)NativeMethods.ErrorCode.Again ? 0 : n; };
                    Func<int> readStderr = () => { var n = NativeMethods.libssh2_channel_read_ex(channel, STDERR_STREAM_ID, buffer, new IntPtr(BUFFER_SIZE)); return n == (int)NativeMethods.ErrorCode.Again ? 0 : n; };

                    // UTF-8 is decoded per complete line, so a multi-byte character split across
                    // two reads is rejoined before decoding.
                    var outputLineDecoder = new LineDecoder(outputDataReceived, Encoding.UTF8);
                    var errorLineDecoder = new LineDecoder(errorDataReceived, Encoding.UTF8);

                    int read;
                    while (true)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        read = await this.InvokeAsync(readStdout, cancellationToken).ConfigureAwait(false);
                        if (read > 0)
                            outputLineDecoder.Write(buffer, read);

                        // neither read waits (EAGAIN reads as 0), so output on one stream never holds up the other
                        var errorRead = await this.InvokeAsync(readStderr, cancellationToken).ConfigureAwait(false);
                        if (errorRead > 0)
                            errorLineDecoder.Write(buffer, errorRead);
                        else if (read == 0)
                            await Task.Delay(5, cancellationToken).ConfigureAwait(false);

                        // After the remote end of file, stdout gets one more read to pick up data
                        // that arrived together with the end of file.
                        if (NativeMethods.libssh2_channel_eof(channel) != 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            read = await this.InvokeAsync(readStdout, cancellationToken).ConfigureAwait(false);
                            if (read > 0)
                                outputLineDecoder.Write(buffer, read);

                            break;
                        }
                    }

                    // Emits any trailing stdout text that had no final newline.
                    outputLineDecoder.Flush();

                    // Stderr drains until the end-of-file flag is set. That flag was already set
                    // when the first loop ended, so this loop exits after its first pass.
                    while (true)
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        read = await this.InvokeAsync(readStderr, cancellationToken).ConfigureAwait(false);
                        if (read > 0)
                            errorLineDecoder.Write(buffer, read);

                        if (NativeMethods.libssh2_channel_eof(channel) != 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            read = await this.InvokeAsync(readStderr, cancellationToken).ConfigureAwait(false);
                            if (read > 0)
                                errorLineDecoder.Write(buffer, read);

                            break;
                        }
                    }

                    errorLineDecoder.Flush();
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }

                // the server may send the exit status after end of file; it has been sent once the channel is closed
                await this.InvokeAsync(() => NativeMethods.libssh2_channel_close(channel), cancellationToken).ConfigureAwait(false);
                await this.InvokeAsync(() => NativeMethods.libssh2_channel_wait_closed(channel), cancellationToken).ConfigureAwait(false);
                // Read after wait_closed so that an exit-status message arriving late has been
                // processed.
                exitStatus = NativeMethods.libssh2_channel_get_exit_status(channel);
            }
            finally
            {
                // once cancelled, the close is sent without waiting for the remote command to end
                await this.InvokeAsync(() => { var n = NativeMethods.libssh2_channel_free(channel); return n == (int)NativeMethods.ErrorCode.Again && cancellationToken.IsCancellationRequested ? 0 : n; }, CancellationToken.None).ConfigureAwait(false);
            }

            return exitStatus;
        }


        
        public Task<SshCommandResult> ExecuteCommandAsync(string command, CancellationToken cancellationToken)
        {
            return this.ExecuteCommandAsync(command, null, cancellationToken);
        }
        /// <summary>
        /// Buffers every output and error line in memory and returns them with the exit status. A
        /// null or empty command throws ArgumentNullException.
        /// </summary>
        public async Task<SshCommandResult> ExecuteCommandAsync(string command, IReadOnlyDictionary<string, string> environmentVariables, CancellationToken cancellationToken)
        {
            if (string.IsNullOrEmpty(command))
                throw new ArgumentNullException(nameof(command));

            var output = new List<string>();
            var error = new List<string>();
            var exitStatus = await this.ExecuteCommandAsync(command, environmentVariables, s => output.Add(s), s => error.Add(s), cancellationToken).ConfigureAwait(false);
            return new SshCommandResult(exitStatus, output, error);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Core async wrapper. It waits for the semaphore, calls func until the result is not Again
        /// with 5 ms pauses, and passes any negative result to HandleError, which throws. A
        /// non-negative result is returned. Cancellation is honoured while waiting and between
        /// retries, but never in the middle of a native call.
        /// </summary>
        internal async Task<int> InvokeAsync(Func<int> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            await this.mutex.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                int res;
                while ((res = func.Invoke()) == (int)NativeMethods.ErrorCode.Again)
                {
                    await Task.Delay(5, cancellationToken).ConfigureAwait(false);
                    cancellationToken.ThrowIfCancellationRequested();
                }

                this.HandleError(res, sftp);

                return res;
            }
            finally
            {
                this.mutex.Release();
            }
        }
        /// <summary>
        /// For functions returning pointers or lengths: Math.Min clamps every non-negative value to
        /// 0 so that only negative codes count as errors. For example, a valid pointer becomes 0
        /// and passes, while a negative code is checked as is.
        /// </summary>
        internal async Task<IntPtr> InvokeAsync(Func<IntPtr> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            await this.mutex.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                IntPtr res;
                while ((res = func.Invoke()).ToInt64() == (int)NativeMethods.ErrorCode.Again)
                {
                    await Task.Delay(5, cancellationToken).ConfigureAwait(false);
                    cancellationToken.ThrowIfCancellationRequested();
                }

                this.HandleError((int)Math.Min(res.ToInt64(), 0), sftp);

                return res;
            }
            finally
            {
                this.mutex.Release();
            }
        }
        /// <summary>
        /// For functions that signal failure with a zero handle. The error code is then taken from
        /// libssh2_session_last_errno, and only Again is retried; a non-zero handle is returned
        /// without checking the error number.
        /// </summary>
        internal async Task<IntPtr> InvokeHandleAsync(Func<IntPtr> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            await this.mutex.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                IntPtr res;
                int error = 0;
                while ((res = func.Invoke()) == IntPtr.Zero &&
                    (error = NativeMethods.libssh2_session_last_errno(this.session)) == (int)NativeMethods.ErrorCode.Again)
                {
                    await Task.Delay(5, cancellationToken).ConfigureAwait(false);
                    cancellationToken.ThrowIfCancellationRequested();
                }

                if (res == IntPtr.Zero)
                    this.HandleError(error, sftp);

                return res;
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Blocking counterpart of the int wrapper: it uses the same semaphore and retry rule, but
        /// blocks the thread with Thread.Sleep, so it must not be called while the same flow
        /// already holds the semaphore.
        /// </summary>
        internal int Invoke(Func<int> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            this.mutex.Wait(cancellationToken);
            try
            {
                int res;
                while ((res = func.Invoke()) == (int)NativeMethods.ErrorCode.Again)
                {
                    Thread.Sleep(5);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                this.HandleError(res, sftp);
                return res;
            }
            finally
            {
                this.mutex.Release();
            }
        }
        /// <summary>
        /// Blocking counterpart of the pointer wrapper, with the same clamping of non-negative
        /// results to 0.
        /// </summary>
        internal IntPtr Invoke(Func<IntPtr> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            this.mutex.Wait(cancellationToken);
            try
            {
                IntPtr result;
                while ((result = func.Invoke()).ToInt64() == (int)NativeMethods.ErrorCode.Again)
                {
                    Thread.Sleep(5);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                this.HandleError((int)Math.Min(result.ToInt64(), 0), sftp);
                return result;
            }
            finally
            {
                this.mutex.Release();
            }
        }
        /// <summary>
        /// Blocking counterpart of InvokeHandleAsync, also reading the session's last errno when
        /// the handle is zero.
        /// </summary>
        internal IntPtr InvokeHandle(Func<IntPtr> func, CancellationToken cancellationToken, IntPtr sftp = default(IntPtr))
        {
            this.mutex.Wait(cancellationToken);
            try
            {
                IntPtr result;
                int error = 0;
                while ((result = func.Invoke()) == IntPtr.Zero &&
                    (error = NativeMethods.libssh2_session_last_errno(this.session)) == (int)NativeMethods.ErrorCode.Again)
                {
                    Thread.Sleep(5);
                    cancellationToken.ThrowIfCancellationRequested();
                }
                if (result == IntPtr.Zero)
                    this.HandleError(error, sftp);
                return result;
            }
            finally
            {
                this.mutex.Release();
            }
        }

        /// <summary>
        /// Runs once, guarded by disposed. The SFTP channel is disposed first because it relies on
        /// the native session. A disconnect is then attempted, and its failure is ignored so that
        /// cleanup continues.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.sftpChannel.IsValueCreated)
                    {
                        this.sftpChannel.Value.Dispose();
                        this.sftpChannel = null;
                    }

                    this.disposer.Cancel();
                    this.disposer.Dispose();

                    try
                    {
                        this.Disconnect("Normal disconnect");
                    }
                    catch { }
                }

                // The native session is freed on both the Dispose and finalizer paths, since it is
                // unmanaged.
                if (this.session != IntPtr.Zero)
                    NativeMethods.libssh2_session_free(this.session);

                if (disposing)
                {
                    // The socket and semaphore are managed objects, so they are released only on
                    // the Dispose path.
                    this.socket?.Dispose();
                    this.mutex.Dispose();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        /// The result is made read-only so it cannot be changed after it is handed to the password
        /// login.
        /// </summary>
        private static SecureString GetSecureString(string s)
        {
            var secureString = new SecureString();
            foreach (char c in s)
                secureString.AppendChar(c);

            secureString.MakeReadOnly();
            return secureString;
        }
        /// <summary>
        /// Non-negative results are ignored. For an SFTP protocol error with an SFTP handle, the
        /// SFTP-level code is fetched first. The session's last error text is then read, and an
        /// SftpException or SshException is thrown with the message when it is not blank. If
        /// libssh2 gives no message pointer, nothing is thrown.
        /// </summary>
        private void HandleError(int res, IntPtr sftp)
        {
            if (res < 0)
            {
                int? sftpErrorCode = null;

                if (res == (int)NativeMethods.ErrorCode.SftpProtocol && sftp != IntPtr.Zero)
                    sftpErrorCode = (int)NativeMethods.libssh2_sftp_last_error(sftp);

                IntPtr errmsg;
                int errmsg_len;
                // The final 0 asks libssh2 for a pointer to its own buffer rather than a copy, so
                // the text is copied into a managed string at once.
                NativeMethods.libssh2_session_last_error(this.session, out errmsg, out errmsg_len, 0);
                if (errmsg != IntPtr.Zero)
                {
                    string message = Marshal.PtrToStringAnsi(errmsg, errmsg_len);

                    if (res == (int)NativeMethods.ErrorCode.SftpProtocol)
                        if (!string.IsNullOrWhiteSpace(message))
                            throw new SftpException(sftpErrorCode ?? 0, message);
                        else
                            throw new SftpException(sftpErrorCode ?? 0);

                    if (!string.IsNullOrWhiteSpace(message))
                        throw new SshException(res, message);
                    else
                        throw new SshException(res);
                }
            }
        }
        /// <summary>
        /// The socket and connected flag are recorded only after a successful handshake, so a
        /// failed handshake leaves the session in its disconnected state.
        /// </summary>
        private async Task HandshakeAsync(Socket socket, CancellationToken cancellationToken)
        {
            await this.InvokeAsync(
                () => NativeMethods.libssh2_session_handshake(this.session, socket.Handle),
                cancellationToken).ConfigureAwait(false);

            this.socket = socket;
            this.connected = true;
        }
        /// <summary>
        /// Returns null if libssh2 has no hash of that type. An MD5 hash is 16 bytes, and any other
        /// type is read as 20 bytes.
        /// </summary>
        private async Task<byte[]> GetHostKeyHashAsync(NativeMethods.HostKeyHash type)
        {
            IntPtr hashPtr = await this.InvokeAsync(() => NativeMethods.libssh2_hostkey_hash(this.session, type), CancellationToken.None).ConfigureAwait(false);

            if (hashPtr != IntPtr.Zero)
            {
                var hostkeyHash = new byte[type == NativeMethods.HostKeyHash.MD5 ? 16 : 20];
                Marshal.Copy(hashPtr, hostkeyHash, 0, hostkeyHash.Length);
                return hostkeyHash;
            }

            return null;
        }
        private async Task<string[]> GetUserAuthListAsync(string userName)
        {
            using (var marshaledUserName = new MarshaledString(userName))
            {
                // A zero pointer is clamped to 0 by the wrapper and does not throw, which leads to
                // the empty array below.
                var result = await this.InvokeAsync(() => NativeMethods.libssh2_userauth_list(this.session, marshaledUserName.Pointer, marshaledUserName.Length), CancellationToken.None).ConfigureAwait(false);
                
                // The server's method list is comma-separated, for example "publickey,password"
                // gives two entries.
                return Marshal.PtrToStringAnsi(result)?.Split(new[] { ',' }) ?? new string[0];
            }
        }

        /// <summary>
        /// Turns a byte stream into lines split on LF only, so a CR before the LF stays in the
        /// line. Bytes after the last LF are held until the next write or Flush.
        /// </summary>
        private sealed class LineDecoder
        {
            private Encoding encoding;
            private Action<string> lineDecoded;
            private List<byte> remainder = new List<byte>();

            public LineDecoder(Action<string> lineDecoded, Encoding encoding)
            {
                this.lineDecoded = lineDecoded;
                this.encoding = encoding;
            }

            /// <summary>
            /// Copies the native bytes first, because the caller's buffer is overwritten by the
            /// next read.
            /// </summary>
            public void Write(IntPtr buffer, int count)
            {
                // A null callback makes both writes no-ops, so nothing is buffered or decoded.
                if (count <= 0 || this.lineDecoded == null)
                    return;

                var managedBuffer = new byte[count];
                Marshal.Copy(buffer, managedBuffer, 0, count);

                this.Write(managedBuffer, 0, count);
            }
            public void Write(byte[] buffer, int offset, int count)
            {
                if (count == 0 || this.lineDecoded == null)
                    return;

                var start = offset;
                var lines = new List<ArraySegment<byte>>();
                // First pass: it collects each LF-terminated segment, without the LF, and leaves
                // start just past the last LF.
                for (int i = offset; i < offset + count; i++)
                {
                    var b = buffer[i];
                    if (b == 0x0A) // EOL
                    {
                        lines.Add(new ArraySegment<byte>(buffer, start, i - start));
                        start = i + 1;
                        continue;
                    }
                }

                if (lines.Count > 0)
                {
                    var index = 0;
                    // Text held from earlier writes belongs to the front of the first new line.
                    // For example, "ab\ncd" emits "ab" and holds "cd"; then "e\nf" emits "cde" and
                    // holds "f".
                    if (this.remainder.Count > 0)
                    {
                        this.remainder.AddRange(lines[0]);
                        this.lineDecoded(this.encoding.GetString(this.remainder.ToArray()));
                        this.remainder.Clear();
                        index = 1;
                    }

                    for (int i = index; i < lines.Count; i++)
                    {
                        var line = lines[i];
                        this.lineDecoded(this.encoding.GetString(line.Array, line.Offset, line.Count));
                    }
                }

                // Whatever follows the last LF, or the whole chunk if it has none, is appended to
                // the remainder for later.
                for (int i = start; i < offset + count; i++)
                    this.remainder.Add(buffer[i]);
            }

            /// <summary>
            /// Emits the held bytes as a final line without a newline; nothing happens when the
            /// remainder is empty.
            /// </summary>
            public void Flush()
            {
                if (this.remainder.Count > 0 && this.lineDecoded != null)
                {
                    this.lineDecoded(this.encoding.GetString(this.remainder.ToArray()));
                    this.remainder.Clear();
                }
            }
        }
    }
}
