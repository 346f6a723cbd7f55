#!/bin/sh
# Builds the site and serves it on http://127.0.0.1:8080/ (Mono FastCGI behind nginx).
set -e
cd "$(dirname "$0")"
dotnet build src/csExceptionSnippet
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:src/csExceptionSnippet /socket=tcp:127.0.0.1:9000 &
exec nginx -p "$PWD" -c nginx.conf
