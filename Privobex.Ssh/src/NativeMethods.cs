/*
 * Declares the libssh2 entry points and constants used for SSH sessions, authentication, command
 * channels and SFTP, all addressed through opaque IntPtr handles. Native size_t and ssize_t
 * parameters and results are declared as IntPtr so they match the platform word size. Where an int
 * is handier, a private import is wrapped by a public method that converts the value. Most strings
 * go in as pointer and byte-length pairs, such as those MarshaledString supplies.
 */
using System;
using System.Runtime.InteropServices;

namespace Privobex.Ssh
{
    /// <summary>
    /// The libssh2 functions and values this library calls, as declared in libssh2.h and libssh2_sftp.h
    /// (C long and unsigned long are 64 bits on 64-bit Linux; the dllmap in Privobex.Ssh.dll.config names libssh2.so.1).
    /// </summary>
    internal static class NativeMethods
    {
        private const string LibSsh2 = "libssh2";

        /// <summary>
        /// Values for the stat_type argument of libssh2_sftp_stat_ex: STAT reads attributes into
        /// attrs, and SETSTAT writes them from it.
        /// </summary>
        public const int LIBSSH2_SFTP_STAT = 0;
        public const int LIBSSH2_SFTP_SETSTAT = 2;
        /// <summary>
        /// Flag for libssh2_sftp_rename_ex that lets the rename replace an existing destination.
        /// </summary>
        public const long LIBSSH2_SFTP_RENAME_OVERWRITE = 0x00000001;

        /// <summary>
        /// Bits in SFTP_ATTRIBUTES.flags that mark which fields hold values. ACMODTIME covers atime
        /// and mtime together.
        /// </summary>
        public const ulong SFTP_ATTR_SIZE = 0x00000001;
        public const ulong SFTP_ATTR_PERMISSIONS = 0x00000004;
        public const ulong SFTP_ATTR_ACMODTIME = 0x00000008;

        /// <summary>
        /// SFTP status codes to compare with libssh2_sftp_last_error after a call fails with
        /// ErrorCode.SftpProtocol.
        /// </summary>
        public const int SFTP_ERROR_NO_SUCH_FILE = 2;
        public const int SFTP_ERROR_FAILURE = 4;
        public const int SFTP_ERROR_FILE_EXISTS = 11;

        public enum ErrorCode
        {
            SftpProtocol = -31,
            /// <summary>
            /// Returned by a non-blocking session when the call would block; the same call has to
            /// be repeated later.
            /// </summary>
            Again = -37
        }

        /// <summary>
        /// Hash types for libssh2_hostkey_hash, whose result points to 16 bytes for MD5 or 20 for
        /// SHA1 and is not zero-terminated.
        /// </summary>
        public enum HostKeyHash
        {
            MD5 = 1,
            SHA1 = 2
        }

        public enum DisconnectReason
        {
            /// <summary>
            /// The SSH disconnect reason code for a close that the application itself starts.
            /// </summary>
            ByApplication = 11
        }

        public enum SftpFstatType
        {
            /// <summary>
            /// The setstat argument of libssh2_sftp_fstat_ex: 0 reads the open file's attributes,
            /// and 1 writes them.
            /// </summary>
            Stat = 0,
            SetStat = 1
        }

        /// <summary>
        /// Declared as ulong to match the unsigned long flags parameter. Flags combine with |:
        /// Write | Create | Truncate is 0x2 + 0x8 + 0x10 = 0x1A, which replaces a file.
        /// </summary>
        [Flags]
        public enum SftpFxf : ulong
        {
            Clear = 0,
            Read = 0x00000001,
            Write = 0x00000002,
            Append = 0x00000004,
            Create = 0x00000008,
            Truncate = 0x00000010,
            Exclusive = 0x00000020 // LIBSSH2_FXF_EXCL
        }

        /// <summary>
        /// LIBSSH2_SFTP_ATTRIBUTES: a field holds a value only when its flag is set.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SFTP_ATTRIBUTES
        {
            /// <summary>
            /// Field order and 64-bit widths must match the C struct, because libssh2 reads and
            /// writes it directly through the attrs pointer.
            /// </summary>
            public ulong flags;
            public long filesize;
            public ulong uid;
            public ulong gid;
            public ulong permissions;
            public ulong atime;
            public ulong mtime;
        }

        /// <summary>
        /// Passing IntPtr.Zero for the three allocator pointers makes libssh2 use its default
        /// allocators.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_session_init_ex(IntPtr alloc, IntPtr free, IntPtr realloc, IntPtr @abstract);
        [DllImport(LibSsh2)]
        public static extern void libssh2_session_set_blocking(IntPtr session, int blocking);
        [DllImport(LibSsh2, EntryPoint = "libssh2_session_handshake")]
        private static extern int session_handshake(IntPtr session, int sock);
        /// <summary>
        /// Takes the socket handle as IntPtr and passes it as the int descriptor that libssh2 uses
        /// for sockets on POSIX. ToInt32 throws OverflowException if the handle does not fit.
        /// </summary>
        public static int libssh2_session_handshake(IntPtr session, IntPtr socket) => session_handshake(session, socket.ToInt32());
        [DllImport(LibSsh2)]
        public static extern int libssh2_session_disconnect_ex(IntPtr session, DisconnectReason reason, IntPtr description, IntPtr lang);
        [DllImport(LibSsh2)]
        public static extern int libssh2_session_free(IntPtr session);
        /// <summary>
        /// With want_buf 0, errmsg points into memory the session owns, and errmsg_len gives its
        /// length in bytes.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_session_last_error(IntPtr session, out IntPtr errmsg, out int errmsg_len, int want_buf);
        [DllImport(LibSsh2)]
        public static extern int libssh2_session_last_errno(IntPtr session);
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_hostkey_hash(IntPtr session, HostKeyHash hash_type);

        /// <summary>
        /// Returns a comma-separated list of authentication method names, or a null pointer.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_userauth_list(IntPtr session, IntPtr username, uint username_len);
        [DllImport(LibSsh2)]
        public static extern int libssh2_userauth_password_ex(IntPtr session, IntPtr username, uint username_len, IntPtr password, uint password_len, IntPtr passwd_change_cb);
        /// <summary>
        /// The lengths are size_t and so are passed as IntPtr. The passphrase string is marshaled
        /// as a zero-terminated string.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_userauth_publickey_frommemory(IntPtr session, IntPtr username, IntPtr username_len, IntPtr publickeyfiledata, IntPtr publickeyfiledata_len, IntPtr privatekeyfiledata, IntPtr privatekeyfiledata_len, string passphrase);

        /// <summary>
        /// The channel type is passed with its byte length, for example "session" with 7. A null
        /// result means no channel was opened.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_channel_open_ex(IntPtr session, string channel_type, uint channel_type_len, uint window_size, uint packet_size, IntPtr message, uint message_len);
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_setenv_ex(IntPtr channel, IntPtr varname, uint varname_len, IntPtr value, uint value_len);
        /// <summary>
        /// The request is paired with its length, for example "exec" with 4, and the command goes
        /// in message.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_process_startup(IntPtr channel, string request, uint request_len, IntPtr message, uint message_len);
        /// <summary>
        /// stream_id 0 reads standard output, and 1 reads the extended stderr stream.
        /// </summary>
        [DllImport(LibSsh2, EntryPoint = "libssh2_channel_read_ex")]
        private static extern IntPtr channel_read_ex(IntPtr channel, int stream_id, IntPtr buf, IntPtr buflen);
        /// <summary>Returns the ssize_t result as int: it never exceeds buflen or falls below the error codes.</summary>
        public static int libssh2_channel_read_ex(IntPtr channel, int stream_id, IntPtr buf, IntPtr buflen) => (int)channel_read_ex(channel, stream_id, buf, buflen).ToInt64();
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_eof(IntPtr channel);
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_get_exit_status(IntPtr channel);
        /// <summary>
        /// Close sends the channel close, wait_closed waits for the remote side's close, and free
        /// releases the handle, so free comes last.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_close(IntPtr channel);
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_wait_closed(IntPtr channel);
        [DllImport(LibSsh2)]
        public static extern int libssh2_channel_free(IntPtr channel);

        /// <summary>
        /// Returns a null pointer when the SFTP subsystem cannot be started. Shut the subsystem
        /// down before the session is freed.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_sftp_init(IntPtr session);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_shutdown(IntPtr sftp);
        [DllImport(LibSsh2)]
        public static extern ulong libssh2_sftp_last_error(IntPtr sftp);
        /// <summary>
        /// open_type 0 opens a file and 1 a directory. The mode applies when a file is created;
        /// PosixFileMode.OctalValue 493, for example, gives 755.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_sftp_open_ex(IntPtr sftp, IntPtr filename, uint filename_len, SftpFxf flags, long mode, int open_type);
        /// <summary>
        /// Returns the number of bytes read as ssize_t, 0 at end of file, or a negative error code.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_sftp_read(IntPtr handle, IntPtr buffer, IntPtr buffer_maxlen);
        /// <summary>
        /// Returns the entry name's length, 0 when no entries remain, or a negative error code.
        /// attrs receives an SFTP_ATTRIBUTES.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_readdir_ex(IntPtr handle, IntPtr buffer, IntPtr buffer_maxlen, IntPtr longentry, IntPtr longentry_maxlen, IntPtr attrs);
        [DllImport(LibSsh2)]
        public static extern IntPtr libssh2_sftp_write(IntPtr handle, IntPtr buffer, IntPtr count);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_close_handle(IntPtr handle);
        /// <summary>
        /// Sets the offset for the next read or write on the handle.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern void libssh2_sftp_seek64(IntPtr handle, long offset);
        [DllImport(LibSsh2)]
        public static extern long libssh2_sftp_tell64(IntPtr handle);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_fstat_ex(IntPtr handle, IntPtr attrs, SftpFstatType setstat);
        /// <summary>
        /// flags takes LIBSSH2_SFTP_RENAME_OVERWRITE, or 0 to leave the destination alone.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_rename_ex(IntPtr sftp, IntPtr source_filename, uint source_filename_len, IntPtr dest_filename, uint dest_filename_len, long flags);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_unlink_ex(IntPtr sftp, IntPtr filename, uint filename_len);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_mkdir_ex(IntPtr sftp, IntPtr path, uint path_len, long mode);
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_rmdir_ex(IntPtr sftp, IntPtr path, uint path_len);
        /// <summary>
        /// stat_type takes LIBSSH2_SFTP_STAT or LIBSSH2_SFTP_SETSTAT, and attrs points to an
        /// SFTP_ATTRIBUTES.
        /// </summary>
        [DllImport(LibSsh2)]
        public static extern int libssh2_sftp_stat_ex(IntPtr sftp, IntPtr path, uint path_len, int stat_type, IntPtr attrs);
    }
}
