#!/usr/bin/env bash
# The project's one test command: installs what is missing (Mono, libssh2, OpenSSH server, MariaDB),
# starts sshd and MariaDB on 127.0.0.1, loads the database, builds the solution and runs every test.
# It stops only what it started.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD

need=()
command -v mono >/dev/null || need+=(mono-complete)
[ -e /usr/include/libssh2.h ] || need+=(libssh2-1-dev)
[ -x /usr/sbin/sshd ] || need+=(openssh-server)
[ -x /usr/sbin/mariadbd ] || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi
export MONO_IOMAP=all

work=$(mktemp -d)
pids=()
cleanup() {
  for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
  rm -rf "$work"
}
trap cleanup EXIT

# --- sshd on 127.0.0.1 with a test user (password and ed25519 key) ---
export PRIVOBEX_TEST_SSH_PORT=${PRIVOBEX_TEST_SSH_PORT:-2222}
export PRIVOBEX_TEST_SSH_USER=privobextest
export PRIVOBEX_TEST_SSH_PASSWORD='Pr1vobex-test'
id "$PRIVOBEX_TEST_SSH_USER" >/dev/null 2>&1 || useradd -m -s /bin/bash "$PRIVOBEX_TEST_SSH_USER"
echo "$PRIVOBEX_TEST_SSH_USER:$PRIVOBEX_TEST_SSH_PASSWORD" | chpasswd
ssh-keygen -q -t ed25519 -N '' -f "$work/host_key"
ssh-keygen -q -t ed25519 -N '' -f "$work/user_key"
home=$(getent passwd "$PRIVOBEX_TEST_SSH_USER" | cut -d: -f6)
install -d -m 700 -o "$PRIVOBEX_TEST_SSH_USER" "$home/.ssh"
install -m 600 -o "$PRIVOBEX_TEST_SSH_USER" "$work/user_key.pub" "$home/.ssh/authorized_keys"
export PRIVOBEX_TEST_SSH_KEY=$work/user_key
cat > "$work/sshd_config" <<CONF
ListenAddress 127.0.0.1
HostKey $work/host_key
PasswordAuthentication yes
KbdInteractiveAuthentication no
PubkeyAuthentication yes
UsePAM yes
PidFile $work/sshd.pid
Subsystem sftp internal-sftp
AcceptEnv PRIVOBEX_*
CONF
mkdir -p /run/sshd
/usr/sbin/sshd -f "$work/sshd_config" -p "$PRIVOBEX_TEST_SSH_PORT"
for _ in $(seq 50); do [ -s "$work/sshd.pid" ] && break; sleep 0.1; done
pids+=("$(cat "$work/sshd.pid")")

# --- MariaDB on 127.0.0.1:3306 with the database loaded ---
if ! mariadb-admin ping >/dev/null 2>&1; then
  install -d -o mysql -g mysql /run/mysqld
  [ -d /var/lib/mysql/mysql ] || mariadb-install-db --user=mysql >/dev/null
  /usr/sbin/mariadbd --user=mysql --bind-address=127.0.0.1 --port=3306 >"$work/mariadb.log" 2>&1 &
  pids+=("$!")
  for _ in $(seq 100); do mariadb-admin ping >/dev/null 2>&1 && break; sleep 0.2; done
fi
mariadb -e "DROP DATABASE IF EXISTS privobex; CREATE DATABASE privobex;
  CREATE USER IF NOT EXISTS 'privobex'@'127.0.0.1' IDENTIFIED BY 'privobex';
  GRANT ALL ON privobex.* TO 'privobex'@'127.0.0.1';"
for sql in Privobex.Otter/Database/*.sql; do
  [ -e "$sql" ] && mariadb privobex < "$sql"
done

# --- build and test ---
dotnet build Privobex.sln -nologo -v q
dotnet test tests/Privobex.Tests --no-build -nologo
