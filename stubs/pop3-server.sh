#!/usr/bin/env bash
# Starts Debian's dovecot (dovecot-pop3d) as the POP3 server that the stand-in component talks to:
# on 127.0.0.1 only, on port $POP3_PORT (default 1110), plaintext login allowed.
# Usage: stubs/pop3-server.sh DIR
# Its user "user", password "secret" (DIR/passwd), keeps its maildir in DIR/mail/user; mail is
# read as nobody, logins run as dovenull. The log is DIR/dovecot.log.
set -euo pipefail
dir=$(realpath -m "$1")
mkdir -p "$dir/run" "$dir/mail/user/cur" "$dir/mail/user/new" "$dir/mail/user/tmp"
echo 'user:{PLAIN}secret::::' > "$dir/passwd"
chown -R nobody:nogroup "$dir/mail"
chmod 755 "$dir"
cat > "$dir/dovecot.conf" <<EOF
protocols = pop3
listen = 127.0.0.1
base_dir = $dir/run
log_path = $dir/dovecot.log
ssl = no
disable_plaintext_auth = no
mail_location = maildir:$dir/mail/%u
passdb {
  driver = passwd-file
  args = $dir/passwd
}
userdb {
  driver = static
  args = uid=nobody gid=nogroup home=$dir/mail/%u
}
service pop3-login {
  inet_listener pop3 {
    port = ${POP3_PORT:-1110}
  }
}
EOF
dovecot -c "$dir/dovecot.conf"
