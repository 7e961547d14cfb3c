#!/usr/bin/env bash
# Builds RegisterBBProxy, starts the Context.WS stand-in and runs the program against it.
cd "$(dirname "$0")/.." || exit 1
dotnet build src -nologo -v q || exit 1
free_port()
{
    python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])'
}
port=$(free_port)
log=$(mktemp)
python3 stubs/bbserver.py "$port" 123ABC >> "$log" 2>/dev/null &
pid=$!
trap 'kill $pid; rm "$log"' EXIT
until python3 -c "import socket; socket.create_connection(('127.0.0.1', $port))" 2>/dev/null; do sleep 0.2; done
url=http://127.0.0.1:$port/webapps/ws/services
passed=0
failed=0

# Passes when the program's output and the stand-in's log hold each text.
run_case() # name, arguments, texts
{
    local name=$1 arguments=$2 output text
    shift 2
    : > "$log"
    output=$(mono src/bin/Debug/net48/RegisterBBProxy.exe $arguments; cat "$log")
    for text in "$@"; do
        grep -qF -- "$text" <<< "$output" || { echo "FAIL $name: no '$text' in: $output"; failed=$((failed + 1)); return; }
    done
    passed=$((passed + 1))
}

run_case usage "" "USAGE: RegisterBBProxy ServerURL"
run_case success "$url 123ABC" "Register Tool SUCCESS." "vendor Lorvator, program BlackBoard Proxy, 14 tool methods"
run_case "wrong password" "$url wrong" "Register Tool FAIL." "registration password is not correct"
run_case "three arguments" "$url 123ABC extra" "Register Tool SUCCESS."
run_case "no server" "http://127.0.0.1:$(free_port)/ws 123ABC" "There was a problem registering the tool." "Connection refused"
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
