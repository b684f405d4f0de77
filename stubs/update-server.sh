#!/usr/bin/env bash
# STAND-IN for the update server: serves stubs/build/update on 127.0.0.1:PORT, with update.xml
# offering VERSION (default 1.1.0, newer than the program's 1.0.0) and the stand-in installer.
#   stubs/update-server.sh PORT [VERSION]
here=$(cd "$(dirname "$0")" && pwd)
cat > "$here/build/update/update.xml" <<XML
<?xml version="1.0" encoding="utf-8"?>
<UpdateInfo>
  <Version>${2:-1.1.0}</Version>
  <Message>Version ${2:-1.1.0} is ready to install.</Message>
  <Installer>setup.exe</Installer>
</UpdateInfo>
XML
exec python3 -m http.server --bind 127.0.0.1 "$1" --directory "$here/build/update"
