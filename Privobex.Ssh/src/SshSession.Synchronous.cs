/*
 * Sends libssh2 calls through the session's Invoke helpers to close the connection with a reason
 * or to open an SFTP subsystem wrapped in an SftpChannel.
 */
using System;
using System.Threading;

namespace Privobex.Ssh
{
    partial class SshSession
    {
        public void Disconnect(string reason)
        {
            // Skipped unless a native session, a socket and the connected flag are all present;
            // the empty string is sent as the language tag.
            if (this.session != IntPtr.Zero && this.socket != null && this.connected)
                using (var marshaledReason = new MarshaledString(reason))
                using (var marshaledEmpty = new MarshaledString(string.Empty))
                    this.Invoke(() => NativeMethods.libssh2_session_disconnect_ex(this.session, NativeMethods.DisconnectReason.ByApplication, marshaledReason.Pointer, marshaledEmpty.Pointer), CancellationToken.None);
        }

        internal int Invoke(Func<int> func, IntPtr sftp) => this.Invoke(func, CancellationToken.None, sftp);

        private SftpChannel CreateSftpChannel() => new SftpChannel(this.InvokeHandle(() => NativeMethods.libssh2_sftp_init(this.session), this.disposer.Token), this);
    }
}
