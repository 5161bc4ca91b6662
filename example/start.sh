#!/usr/bin/env bash
# Starts the SMTP stand-in (stubs/Smtp) on this machine, then the game; the game reads its commands
# from standard input and mails its launch report to the stand-in. "Samples" as argument loads that
# scene instead.
set -e
cd "$(dirname "$0")/.."
export SMTP_PORT=${SMTP_PORT:-2525}
dotnet build stubs/Smtp -nologo -v q > /dev/null
dotnet build example -nologo -v q > /dev/null
dotnet stubs/Smtp/bin/Debug/net10.0/Smtp.dll "$SMTP_PORT" &
smtp=$!
trap 'kill $smtp 2> /dev/null' EXIT
for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$SMTP_PORT") 2> /dev/null && break; sleep 0.1; done
dotnet example/bin/Debug/net10.0/Example.dll "$@"
