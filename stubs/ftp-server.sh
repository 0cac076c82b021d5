#!/bin/bash
# Stand-in package server: zips each folder of stubs/packages (and the stand-in LiveUpdate program)
# into <folder>.iqz in the folder $1, and serves that folder read-only to anonymous users by FTP,
# with Debian's vsftpd on 127.0.0.1, port $2 (2121 unless given).
set -e
stubs="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$1"
srv="$(cd "$1" && pwd)"
port="${2:-2121}"
python3 - "$stubs" "$srv" <<'PY'
import os, sys, zipfile
stubs, srv = sys.argv[1:3]
extra = {'Setup_iQuoteLiveUpdate': {'Setup/iQuoteLiveUpdate/iQuoteLiveUpdate.exe': os.path.join(stubs, 'bin', 'iQuoteLiveUpdate.exe')}}
for pkg in sorted(set(os.listdir(os.path.join(stubs, 'packages'))) | set(extra)):
    root = os.path.join(stubs, 'packages', pkg)
    with zipfile.ZipFile(os.path.join(srv, pkg + '.iqz'), 'w', zipfile.ZIP_DEFLATED) as z:
        for folder, _, files in os.walk(root):
            for f in files:
                z.write(os.path.join(folder, f), os.path.relpath(os.path.join(folder, f), root))
        for name, source in extra.get(pkg, {}).items():
            z.write(source, name)
PY
conf="$srv.vsftpd.conf"
cat > "$conf" <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$port
anonymous_enable=YES
no_anon_password=YES
anon_root=$srv
local_enable=NO
write_enable=NO
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=$((port + 1000))
pasv_max_port=$((port + 1050))
seccomp_sandbox=NO
secure_chroot_dir=/var/run/vsftpd/empty
background=YES
CONF
mkdir -p /var/run/vsftpd/empty
pkill -f "vsftpd $conf" || true
sleep 0.3
vsftpd "$conf"
