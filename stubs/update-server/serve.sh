#!/bin/sh
# Stand-in for SoundBrowser's update server (the real one cannot be had here). It serves the
# sbversion.txt of this folder (first line "a.b.c") on 127.0.0.1 with Python's own static file
# server. Usage: serve.sh [port] (default 8765), then set in SoundBrowser.config
#   <updateUrl>http://127.0.0.1:8765/sbversion.txt</updateUrl>
cd "$(dirname "$0")" && exec python3 -m http.server "${1:-8765}" --bind 127.0.0.1
